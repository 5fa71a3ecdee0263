using UnityEngine;

/// <summary>
/// Holds references to a consumable slot's objects; Start is empty.
/// </summary>
public class ConsumableSlotReferences : MonoBehaviour
{

    public GameObject PotionItem;

    public GameObject QuantityText;

    public GameObject ConsumableHighlightedVisual;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}

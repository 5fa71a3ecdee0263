using UnityEngine;

/// <summary>
/// Holds the item stat panel's text objects; no behaviour of its own.
/// </summary>
public class InventoryStatReferences : MonoBehaviour
{
    public GameObject ItemTypeText;
    public GameObject ItemDamageText;
    public GameObject ItemDurabilityText;
    public GameObject ItemGoldValueText;
    // Start is called before the first frame update
    void Start()
    {
        
    }
}

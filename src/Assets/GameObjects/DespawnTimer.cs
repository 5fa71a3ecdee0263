using UnityEngine;

/// <summary>
/// Destroys its object once TheDespawnTimer seconds of scaled game time have passed; 5 by default.
/// </summary>
public class DespawnTimer : MonoBehaviour
{
    [SerializeField] private float TheDespawnTimer=5;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        TheDespawnTimer-=Time.deltaTime;
        if (TheDespawnTimer <= 0)
        {
            Destroy(gameObject);
        }
    }
}

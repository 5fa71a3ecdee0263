/*
 * Copies this Toggle's state into a GlobalManager setting chosen by type: 0 sets
 * DurabilityDamagesItemStats and 1 sets ShowUIHelp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleDebugScript : MonoBehaviour
{
    GameObject GlobalManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnToggleChange(int type)
    {
        
        // The manager is only looked up in Update, so a change made before that lookup succeeds is
        // dropped; other type values do nothing.
        if(GlobalManager != null)
        {
            if(type == 0)
            {
                GlobalManager.GetComponent<GlobalManager>().DurabilityDamagesItemStats = GetComponent<Toggle>().isOn;
               
            }
            if(type == 1)
            {
                GlobalManager.GetComponent<GlobalManager>().ShowUIHelp = GetComponent<Toggle>().isOn;

            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
    }
}

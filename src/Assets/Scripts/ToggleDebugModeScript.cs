/*
 * Each frame, once a GlobalManager-tagged object is found, mirrors its debug flag onto the debug
 * tools object and pushes this Toggle's state back into it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleDebugModeScript : MonoBehaviour
{
    GameObject GlobalManager;
    public GameObject DebugToolsGameobject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnValueChanged()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalManager == null)
        {
            GlobalManager = GameObject.FindGameObjectWithTag("GlobalManager");
        }
        else
        {
            if(GlobalManager.GetComponent<GlobalManager>().IsDebugMode == true)
            {
                DebugToolsGameobject.SetActive(true);
            }
            else
            {
                DebugToolsGameobject.SetActive(false);
            }
            // The flag is read before this call, so the tools' active state follows a toggle
            // change one frame later.
            GlobalManager.GetComponent<GlobalManager>().ToggleDebugMode(GetComponent<Toggle>().isOn);
        }
       
    }
}

/*
 * Shows or hides a help tip by moving it: its Start position is restored while GlobalManager's
 * ShowUIHelp is set, and otherwise it is moved to x 100000.
 */
using UnityEngine;

public class UIHelpTipScript : MonoBehaviour
{
    GameObject GlobalManager;
    Vector3 OriginalPosition;
    // Start is called before the first frame update
    void Start()
    {
        // Captured once; any later move is overwritten with this position while help is shown.
        OriginalPosition = transform.position;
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
            if(GlobalManager.GetComponent<GlobalManager>().ShowUIHelp == true)
            {
                transform.position = OriginalPosition;
            }
            else
            {
                transform.position = new Vector3(100000, 0, 0);
            }
            
        }

    }
}

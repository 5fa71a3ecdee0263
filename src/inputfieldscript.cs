using UnityEngine;
using UnityEngine.UI;

public class inputfieldscript : MonoBehaviour
{
    GameObject multisceneobject;
    // Start is called before the first frame update
    void Start()
    {
        multisceneobject = GameObject.FindGameObjectWithTag("multisceneobject");
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void DoOnEndEdit()
    {
        // Non-numeric text is ignored and leaves the current galaxy in place.
        if (int.TryParse(GetComponent<InputField>().text, out int GalaxyID))
        {
            multisceneobject.GetComponent<multiscenescript>().SetGalaxyID(GalaxyID);
            // Only the first object found with each tag is destroyed, after the new ID is set.
            Destroy(GameObject.FindGameObjectWithTag("GalaxySpawnVisuals"));
            Destroy(GameObject.FindGameObjectWithTag("StarParent"));
        }
    }
}

/*
 * Turns a canvas to face a target around the vertical axis and toggles boss and mining icons. With
 * type 0 it faces LookAtGameobject. With type 1 it faces the object tagged GalaxyMapCam and takes
 * the icons from the star's HasBoss and HasAutomation. CheckIfPlanetHasBossAndAutomation instead
 * derives both flags for ThisPlanet, sets the icons from them and returns them.
 */
using UnityEngine;

public class YouAreHereCanvasScript : MonoBehaviour
{
    [SerializeField]
    GameObject LookAtGameobject;

    GameObject GalaxyPlayerCam;

    [SerializeField]
    GameObject ThisStar;

    [SerializeField]
    GameObject ThisPlanet;

    [SerializeField]
    GameObject BossIcon;

    [SerializeField]
    GameObject MiningIcon;

    [SerializeField]
    int type;//0 is inside a star, 1 is inside a galaxy



    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Returns a two-element array: index 0 holds whether the planet is IsBoss1, and index 1 holds
    /// whether any AutomationModule-tagged object carries the same ThisPlanetID.
    /// </summary>
    public bool[] CheckIfPlanetHasBossAndAutomation()
    {


        bool[] PlanetHas = new bool[2];

        bool HasBoss = false;
        if (ThisPlanet.GetComponent<Planetscript_SINGLE_>().IsBoss1 == true)
        {

            HasBoss = true;
            BossIcon.SetActive(true);
        }
        else
        {

            BossIcon.SetActive(false);
        }
        PlanetHas[0] = HasBoss;



        bool HasAutomation = false;
        // Scans every tagged automation module in the scene on each call; an empty result leaves
        // HasAutomation false.
        GameObject[] AutomationStuff = GameObject.FindGameObjectsWithTag("AutomationModule");

        if (AutomationStuff.Length != 0)
        {
            foreach (GameObject AutomationModule in AutomationStuff)
            {
                if (AutomationModule.GetComponent<AutomationModuleScript>().ThisPlanetID == ThisPlanet.GetComponent<Planetscript_SINGLE_>().ThisPlanetID)
                {
                    HasAutomation = true;

                }
            }
        }


        PlanetHas[1] = HasAutomation;


        if (HasAutomation == true)
        {
            MiningIcon.SetActive(true);
        }
        else
        {
            MiningIcon.SetActive(false);
        }


        return PlanetHas; 
    }

    // Update is called once per frame
    void Update()
    {
        // The camera is searched for every frame until found, logging each time, and type 1 skips
        // rotation until then.
        if(GalaxyPlayerCam == null)
        {
            GalaxyPlayerCam = GameObject.FindGameObjectWithTag("GalaxyMapCam");

            Debug.Log("GalaxyPlayerCam Is Null");
        }

        if(type == 0)
        {
            // Using this object's own y keeps the look target level, so the canvas turns only
            // around the vertical axis.
            Vector3 lookAtZ = new Vector3(LookAtGameobject.transform.position.x, this.transform.position.y, LookAtGameobject.transform.position.z);

            this.transform.LookAt(lookAtZ);
        }
        else if(type == 1)
        {
            if (GalaxyPlayerCam != null)
            {
                Vector3 lookAtZ = new Vector3(GalaxyPlayerCam.transform.position.x, this.transform.position.y, GalaxyPlayerCam.transform.position.z);

                this.transform.LookAt(lookAtZ);
            }

            if(ThisStar.GetComponent<Starsystemscript_SINGLE_>().HasBoss == true)
            {
                BossIcon.SetActive(true);
            }
            else
            {
                BossIcon.SetActive(false);
            }

            if(ThisStar.GetComponent<Starsystemscript_SINGLE_>().HasAutomation == true)
            {
                MiningIcon.SetActive(true);
            }
            else
            {
                MiningIcon.SetActive(false);
            }



        }
    }
}

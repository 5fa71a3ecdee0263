using System.Collections.Generic;
using UnityEngine;

public class GalaxySpawner_SINGLE_ : MonoBehaviour
{
    public List<GameObject> stars = new List<GameObject>();
    public bool isgalaxycreated;
    public int PlanetCount = 10;
    public float GalaxyRadius = 3000f;
    public GameObject StarTemplate;
    public GameObject PlanetTemplate;
    public GameObject StarParentTemplate;
    public GameObject GalaxyVisualsTemplate;
    GameObject StarParent;
    GameObject multisceneobject;

    void Update()
    {
        if (multisceneobject == null)
        {
            multisceneobject = GameObject.FindGameObjectWithTag("multisceneobject");
        }

        //inputfieldscript destroys the stars when a new seed is typed
        if (StarParent == null)
        {
            CreateGalaxy(multisceneobject.GetComponent<multiscenescript>().GalaxyID);
        }
    }

    void CreateGalaxy(int Seed)
    {
        Random.InitState(Seed);
        stars.Clear();
        StarParent = Instantiate(StarParentTemplate, transform.position, Quaternion.identity, transform);
        Instantiate(GalaxyVisualsTemplate, transform.position, Quaternion.identity, transform);

        int PlanetID = 0;
        while (PlanetID < PlanetCount)
        {
            Vector3 StarPosition = transform.position + new Vector3(Random.Range(-GalaxyRadius, GalaxyRadius), Random.Range(-GalaxyRadius, GalaxyRadius), 0);
            GameObject Star = Instantiate(StarTemplate, StarPosition, Quaternion.identity, StarParent.transform);
            stars.Add(Star);

            int PlanetsInStar = Random.Range(1, 4);
            for (int i = 0; i < PlanetsInStar && PlanetID < PlanetCount; i++)
            {
                GameObject Planet = Instantiate(PlanetTemplate, StarPosition + new Vector3(100 * (i + 1), 0, 0), Quaternion.identity, Star.transform);
                Planet.GetComponent<Planetscript_SINGLE_>().ThisPlanetID = PlanetID;
                Planet.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare = Random.Range(1, 10);
                Planet.GetComponent<Planetscript_SINGLE_>().PlanetRandAttribute = Random.Range(0, 3);
                Planet.GetComponent<Planetscript_SINGLE_>().IsBoss1 = Random.Range(0, 3) == 0;
                Star.GetComponent<Starsystemscript_SINGLE_>().PlanetCanvases.Add(Planet.GetComponent<Planetscript_SINGLE_>().YouAreHereCanvas);
                PlanetID++;
            }
        }

        isgalaxycreated = true;
    }
}

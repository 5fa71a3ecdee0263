/*
 * Each frame, once a MainSceneManager-tagged object is found, turns each check marker on or off to
 * match the same index of its PlanetsVisited array.
 */
using UnityEngine;

public class VisitedPlanetsScript : MonoBehaviour
{
    GameObject MainSceneManager;

    [SerializeField]
    GameObject[] CheckMarkers;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(MainSceneManager == null)
        {
            MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");
        }
        else
        {
            // Loops over PlanetsVisited's length, so CheckMarkers needs at least that many entries
            // or the indexing throws.
            for(int i=0;i< MainSceneManager.GetComponent<MainSceneManager>().PlanetsVisited.Length; i++)
            {
                if(MainSceneManager.GetComponent<MainSceneManager>().PlanetsVisited[i] == true)
                {
                    CheckMarkers[i].SetActive(true);
                }
                else
                {
                    CheckMarkers[i].SetActive(false);
                }
            }
        }
    }
}

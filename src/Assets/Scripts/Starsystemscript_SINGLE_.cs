using System.Collections.Generic;
using UnityEngine;

public class Starsystemscript_SINGLE_ : MonoBehaviour
{
    public bool HasBoss;
    public bool HasAutomation;
    public List<GameObject> PlanetCanvases = new List<GameObject>();

    //returns {planets with a boss, planets with automation}
    public int[] CheckIfHasAutomationOrBosses()
    {
        int[] Counts = new int[2];
        foreach (GameObject PlanetCanvas in PlanetCanvases)
        {
            bool[] PlanetHas = PlanetCanvas.GetComponent<YouAreHereCanvasScript>().CheckIfPlanetHasBossAndAutomation();
            if (PlanetHas[0])
            {
                Counts[0]++;
            }
            if (PlanetHas[1])
            {
                Counts[1]++;
            }
        }
        HasBoss = Counts[0] > 0;
        HasAutomation = Counts[1] > 0;
        return Counts;
    }
}

using UnityEngine;

public class Planetscript_SINGLE_ : MonoBehaviour
{
    public int ThisPlanetID;
    public int CurrentHabitabilitySquare = 1;
    public int PlanetRandAttribute;
    public bool IsBoss1;
    public GameObject YouAreHereCanvas;
    [SerializeField] private bool IsPointerOverPlanet;

    void OnMouseEnter()
    {
        IsPointerOverPlanet = true;
    }

    void OnMouseExit()
    {
        IsPointerOverPlanet = false;
    }

    void Update()
    {
        if (IsPointerOverPlanet && Input.GetMouseButtonDown(0))
        {
            IsPointerOverPlanet = false;
            GameObject.FindGameObjectWithTag("GlobalManager").GetComponent<GlobalManager>().ChangeMapScene();
            GameObject.FindGameObjectWithTag("MainSceneManager").GetComponent<MainSceneManager>().CreateWorldFromMap(gameObject);
        }
    }
}

/*
 * Holds the state of the world the player is in: current planet, planets visited, high wind,
 * clouds and boss, reset when a planet is chosen from the map. Positions are measured from the
 * origin, whose direction serves as gravity's up, so moving between orbit and surface only
 * rescales the player's position along that line. Explosions spawn under the object tagged 2dScene
 * and can hurt the player. Start must find the player before SetIsInSpaceship or the damaging
 * SpawnExplosion is called.
 */
using UnityEngine;

public class MainSceneManager : MonoBehaviour
{
    public bool PlayerInsideShip;
    public int IsHighWindInt;
    public float OxygenDepletionRate = 1f;
    public GameObject CurrPlanetController;
    public int CurrentPlanetID;
    public bool[] PlanetsVisited;
    public float OrbitDistance = 2000f;
    public GameObject BossTemplate;
    public GameObject BossSpawnPosition;
    public GameObject ExplosionTemplate;
    public GameObject[] Clouds;
    GameObject CurrentBoss;
    GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("2dplayer");
    }

    public void SetIsInSpaceship(bool IsInShip)
    {
        PlayerInsideShip = IsInShip;
        // Example: a player at (0, 500) entering the ship moves to (0, 2000) with the default
        // OrbitDistance; leaving puts it at its start position's distance from the origin along
        // the same line.
        Vector3 Up = GetGravityVector(player.transform.position);
        if (IsInShip)
        {
            player.transform.position = Up * OrbitDistance;
        }
        else
        {
            player.transform.position = Up * player.GetComponent<PlayerControl2d>().StartPosition.transform.position.magnitude;
        }
    }

    public Vector3 GetGravityVector(Vector3 Position)
    {
        return Position.normalized;
    }

    public bool IsOnSamePlanet(GameObject A, GameObject B)
    {
        // Both must lie within 1700 of the origin; with the default OrbitDistance of 2000, a
        // player in orbit never counts as on a planet.
        return A.transform.position.magnitude < 1700 && B.transform.position.magnitude < 1700;
    }

    public void CreateWorldFromMap(GameObject Planet)
    {
        CurrPlanetController = Planet;
        CurrentPlanetID = Planet.GetComponent<Planetscript_SINGLE_>().ThisPlanetID;
        // PlanetsVisited must have more entries than the planet's ID, or this throws.
        PlanetsVisited[CurrentPlanetID] = true;

        IsHighWindInt = 0;
        // Wind is high only on planets with attribute 1 and a habitability square of 3 or less.
        if (Planet.GetComponent<Planetscript_SINGLE_>().PlanetRandAttribute == 1 && Planet.GetComponent<Planetscript_SINGLE_>().CurrentHabitabilitySquare <= 3)
        {
            IsHighWindInt = 1;
        }

        foreach (GameObject Cloud in Clouds)
        {
            Cloud.SetActive(true);
        }

        // A boss left from the last planet is removed before this planet's boss, if any, is
        // spawned.
        if (CurrentBoss != null)
        {
            Destroy(CurrentBoss);
        }
        if (Planet.GetComponent<Planetscript_SINGLE_>().IsBoss1)
        {
            SpawnBossOnCurrentPlanet();
        }
    }

    public void SpawnBossOnCurrentPlanet()
    {
        CurrentBoss = Instantiate(BossTemplate, BossSpawnPosition.transform.position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
        CurrentBoss.GetComponent<Enemy2dScript>().ThisPlanet = CurrPlanetController;
        CurrPlanetController.GetComponent<Planetscript_SINGLE_>().IsBoss1 = true;
    }

    public void SpawnExplosion(Color Colour, float Size, Vector3 Position)
    {
        GameObject Explosion = Instantiate(ExplosionTemplate, Position, Quaternion.identity, GameObject.FindGameObjectWithTag("2dScene").transform);
        Explosion.GetComponent<SpriteRenderer>().color = Colour;
        Explosion.transform.localScale = new Vector3(Size, Size, 1);
    }

    public void SpawnExplosion(Color Colour, float Size, Vector3 Position, float PhysicalDamage, float PoisonDamage, float IceDamage, float FireDamage, float LightningDamage, float DamageRadius)
    {
        SpawnExplosion(Colour, Size, Position);
        // The explosion shows regardless; damage applies only when the player is within
        // DamageRadius of its centre, edge included.
        if ((player.transform.position - Position).magnitude <= DamageRadius)
        {
            player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().Damage(PhysicalDamage, PoisonDamage, IceDamage, FireDamage, LightningDamage);
        }
    }
}

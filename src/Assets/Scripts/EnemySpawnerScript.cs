/*
 * Spawns copies of the Enemy prefab at this object's position on a repeating countdown, but only
 * while fewer than MaxEnemyCount objects carry EnemyTag. Each spawn is parented under the object
 * tagged "2dPlanet" and can be given a preset colour.
 */
using UnityEngine;

public class EnemySpawnerScript : MonoBehaviour
{
    public GameObject Enemy;
    private GameObject[] AllEnemies;
    [SerializeField] private float spawntimer=5f;
    [SerializeField] private Color enemycolour;
    [SerializeField]private bool issetenemycolour;
    public int MaxEnemyCount=10;
    /// <summary>
    /// Holds the inspector value of spawntimer so the countdown can be restored after each spawn.
    /// </summary>
    private float startspawntimer;
    [SerializeField]private string EnemyTag="Enemy2d";
    GameObject planet;
    void Start()
    {
        startspawntimer=spawntimer;
    }
    void Update()
    {
        // Re-counted every frame, so destroyed enemies free up room at once; at or above the cap
        // the countdown pauses rather than resets.
        AllEnemies=GameObject.FindGameObjectsWithTag(EnemyTag);
        if(AllEnemies.Length<MaxEnemyCount){
        spawntimer-=Time.deltaTime;
        if(spawntimer<=0){
            spawntimer=startspawntimer;
            // The timer has already been reset at this point, so with no object tagged "2dScene"
            // one whole interval passes with no spawn.
            if(GameObject.FindGameObjectWithTag("2dScene")){
                planet=GameObject.FindGameObjectWithTag("2dPlanet");
                GameObject en=Instantiate(Enemy,this.transform.position,Quaternion.identity,planet.transform);
                // Sets issetcolour alongside the colour so the enemy script knows to use the value
                // instead of its own.
                if(issetenemycolour){
                    en.GetComponent<Enemy2dScript>().enemycolour=enemycolour;
                    en.GetComponent<Enemy2dScript>().issetcolour=true;
                }
            }
        }
        }
    }
}

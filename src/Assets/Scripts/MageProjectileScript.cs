/*
 * Moves a mage enemy's projectile and resolves its hits. Sky projectiles (EnemyType 0) home on the
 * player each frame at speed * 50 units per second. Ground projectiles (1) move opposite the
 * gravity vector from MainSceneManager and ignore speed. A projectile self-destructs after 20
 * seconds. Touching the player deals damage through the parent enemy, and a sword hitbox destroys
 * it with a sound. Other colliders except Enemy2dBat stop only ground projectiles.
 */
using UnityEngine;

public class MageProjectileScript : MonoBehaviour
{
    GameObject player;
    GameObject MainSceneManager;
    [SerializeField]
    private float speed;
    float DestroyTime = 20;
    public GameObject ParentMageEnemy;
    GameObject SoundManager;
    [SerializeField]
    private int EnemyType;//0 = Sky, 1 = Ground
    // Start is called before the first frame update
    void Start()
    {
        if (SoundManager == null)
        {
            SoundManager = GameObject.FindGameObjectWithTag("SoundManager");
        }

        // With no SoundManager the projectile still works, silently.
        if (SoundManager != null)
        {
            SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(5);
        }

        player = GameObject.FindGameObjectWithTag("2dplayer");
        MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");
    }

    // Update is called once per frame
    void Update()
    {
        DestroyTime -= Time.deltaTime;
        // Destroy waits until frame end, so the movement below still runs this frame.
        if (DestroyTime <= 0)
        {
            Destroy(gameObject);
        }

        Vector3 Difference = player.transform.position - transform.position;
        if(EnemyType == 0)
        {
            transform.Translate(Difference.normalized * speed * 50 * Time.deltaTime);
        }
        if(EnemyType == 1)
        {
            transform.Translate(-MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position) * 50 * Time.deltaTime);
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "2dplayer")
        {
            // Damage goes through the parent enemy, so once that enemy is gone, a hit only
            // explodes.
            if (ParentMageEnemy != null)
            {
                ParentMageEnemy.GetComponent<Enemy2dScript>().DoDamagePlayer();
            }
            MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.blue, 100, transform.position);
            Destroy(gameObject);
        }
        else
        if (collision.gameObject.tag == "SwordHitbox")
        {
            if (SoundManager == null)
            {
                SoundManager = GameObject.FindGameObjectWithTag("SoundManager");
            }

            if (SoundManager != null)
            {
                SoundManager.GetComponent<FloorSoundManager>().PlayOtherSound(6);
            }
            MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.green, 100, transform.position);
            Destroy(gameObject);
        }
        else
        if(collision.gameObject.tag != "Enemy2dBat")
        {
            // Sky projectiles pass through other colliders; only ground ones are stopped.
            if (EnemyType == 1)
            {
                MainSceneManager.GetComponent<MainSceneManager>().SpawnExplosion(Color.grey, 40, transform.position);
                Destroy(gameObject);
            }
        }
    }
}

/*
 * Makes a geyser that is pushed along its own up axis, kept aligned with MainSceneManager's
 * gravity vector, until it touches a floor square. There it freezes by losing its Rigidbody2D. The
 * vent switches on and off on a random timer, and the player is damaged and nudged only when
 * entering the trigger while the vent is on.
 */
using UnityEngine;

public class GeyserScript : MonoBehaviour
{
    public GameObject VentVisual;
    /// <summary>
    /// The first toggle happens one second after spawning; each later interval is a random float
    /// between RandMin and RandMax.
    /// </summary>
    private float randtimer=1f;
    public bool IsVentOn;
    [SerializeField]private bool IsFalling=true;
    private GameObject player;
    GameObject MainSceneManager;
    public float PhysicalDamage;
    public float PoisonDamage;
    public float IceDamage;
    public float FireDamage;
    public float LightningDamage;
    public float RandMin;
    public float RandMax;

    void Start()
    {
        IsFalling=true;
        MainSceneManager=GameObject.FindGameObjectWithTag("MainSceneManager");
        player=GameObject.FindGameObjectWithTag("2dplayer");
    }

    void Update()
    {
        if(IsFalling) {
            // Orientation is recomputed every frame from the current position, so the push follows
            // the gravity direction as the geyser moves.
            transform.up=MainSceneManager.GetComponent<MainSceneManager>().GetGravityVector(transform.position);
            GetComponent<Rigidbody2D>().AddForce(-transform.up.normalized*100);
        }

        randtimer-=Time.deltaTime;
        if(randtimer<=0) {
            IsVentOn=!IsVentOn;
            randtimer=Random.Range(RandMin,RandMax);
        }
        if(IsVentOn) {
            VentVisual.SetActive(true);
        } else {
            VentVisual.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag=="FloorSquare") {
            // Clearing IsFalling first stops Update from calling AddForce on the Rigidbody2D that
            // is destroyed on the next line.
            IsFalling=false;
            Destroy(GetComponent<Rigidbody2D>());
        }
        // Damage is applied at the moment of entry, so a player already inside when the vent
        // switches on takes none until they re-enter.
        if(IsVentOn) {
            if(collision.gameObject.tag=="2dplayer") {
                player.GetComponent<PlayerControl2d>().Healthbar.GetComponent<HealthbarScript>().Damage(PhysicalDamage,PoisonDamage,IceDamage,FireDamage,LightningDamage);
                // transform.right has length one, so this push is much weaker than the geyser's
                // own force of 100.
                player.GetComponent<Rigidbody2D>().AddForce(player.transform.right);
            }
        }
    }
}

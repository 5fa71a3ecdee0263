/*
 * Steers a bullet with a pull toward the world origin, using the physics body. In Start it finds
 * the "2dplayer" object and ignores collisions with it. The bullet destroys itself on hitting
 * anything not tagged "2dplayer", or once its 20-second timer runs out.
 */
using UnityEngine;

public class BulletScript2d : MonoBehaviour
{
    private GameObject player;

    [SerializeField] private bool isgravity = true;

    private float despawntimer = 20;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("2dplayer");


        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), player.GetComponent<Collider2D>());
    }

    void DoDestroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// The up axis is turned to face away from the origin, and the force pushes toward the origin.
    /// Example: at (0,100,0) the force is (0,-10000·Time.deltaTime).
    /// </summary>
    void Gravity()
    {
        transform.up = transform.position.normalized;

        GetComponent<Rigidbody2D>().AddForce(-transform.position.normalized * 10000 * Time.deltaTime);
    }

    // Update is called once per frame
    void Update()
    {
        if (isgravity)
        {
            Gravity();
        }


        despawntimer -= Time.deltaTime;
        if (despawntimer <= 0)
        {
            DoDestroy();
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "2dplayer")
        {
            DoDestroy();
        }
    }
}

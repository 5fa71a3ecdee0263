/*
 * Teleports the player on collision with this object: type 1 sends the player to the object tagged
 * TPPoint2, and type 2 sends it to the object tagged TPPoint1.
 */
using UnityEngine;

public class teleportscript : MonoBehaviour
{
    public int teleporttype;
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("2dplayer");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "2dplayer")
        {
            if (teleporttype == 1)
            {
                // Moves the player found in Start, not the colliding object, and does nothing when
                // no target-tagged object exists; other types do nothing.
                if(GameObject.FindGameObjectWithTag("TPPoint2") != null)
                {
                    player.transform.position = GameObject.FindGameObjectWithTag("TPPoint2").transform.position;
                }
                
            }
            if (teleporttype == 2)
            {

                if (GameObject.FindGameObjectWithTag("TPPoint1") != null)
                {
                    player.transform.position = GameObject.FindGameObjectWithTag("TPPoint1").transform.position;
                }

            }


         





        }
    }
}

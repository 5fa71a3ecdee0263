/*
 * Handles the player around a spaceship trigger area. Entering or staying in the area flags the
 * player as near the ship, refills oxygen and shows an E prompt. Update then uses those flags to
 * show the ship inventory and to move the scene manager into or out of the ship when E is pressed.
 * Start finds the player and the scene manager by tag, so both tagged objects must exist before
 * any frame runs. The trigger callbacks write PlayerInShipRegion and ShowSpaceshipInventory, and
 * Update reads them on later frames.
 */
using UnityEngine;

public class SpaceshipTriggerScript : MonoBehaviour
{
    GameObject player;
    GameObject MainSceneObject;
    public GameObject InventoryStuff;
    public GameObject SpaceshipInventory;
    bool ShowSpaceshipInventory;
    public bool PlayerInShipRegion;
    public GameObject SpaceshipInsidePos;
    public GameObject Spaceship;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("2dplayer");
        MainSceneObject = GameObject.FindGameObjectWithTag("MainSceneManager");
    }

    // Update is called once per frame
    void Update()
    {
        // The ship inventory is shown at (960, 540, 0) only while the player's inventory is open
        // and either OnTriggerStay2D has flagged it or the player is already inside the ship;
        // otherwise it is moved to (20000, 0, 0).
        if ((player.GetComponent<PlayerControl2d>().isopeninventory == true && ShowSpaceshipInventory == true) ||
            (player.GetComponent<PlayerControl2d>().isopeninventory == true && MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip == true))
        {
            SpaceshipInventory.transform.position = new Vector3(960, 540, 0);
        }
        else
        {
            SpaceshipInventory.transform.position = new Vector3(20000, 0, 0);
        }


        if (PlayerInShipRegion == true)
        {
            // In the region, this path refills oxygen only when the player's oxygen box slot holds
            // an item.
            if(player.GetComponent<PlayerControl2d>().BoxOxygen.GetComponent<InventorySlotScript>().Item != null)
            {
                player.GetComponent<PlayerControl2d>().OxygenBar.GetComponent<HealthbarScript>().Health = player.GetComponent<PlayerControl2d>().OxygenBar.GetComponent<HealthbarScript>().MaxHealth;
            }
            
            if (Input.GetKeyDown(KeyCode.E) == true)
            {
               
                MainSceneObject.GetComponent<MainSceneManager>().SetIsInSpaceship(true); 

            }
        }
        else
        {
            // Outside the region, E leaves the ship only if the scene manager reports the player
            // inside it.
            if(MainSceneObject.GetComponent<MainSceneManager>().PlayerInsideShip == true)
            {
                if (Input.GetKeyDown(KeyCode.E) == true)
                {

                    MainSceneObject.GetComponent<MainSceneManager>().SetIsInSpaceship(false);

                }
            }
            
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "2dplayer")
        {
            player.GetComponent<PlayerControl2d>().ShowPressEText = true;
            PlayerInShipRegion = true;
          
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "2dplayer" )
        {
            if (player.GetComponent<PlayerControl2d>().isopeninventory == true)
            {
                ShowSpaceshipInventory = true;
            }
            player.GetComponent<PlayerControl2d>().OxygenBar.GetComponent<HealthbarScript>().Health = player.GetComponent<PlayerControl2d>().OxygenBar.GetComponent<HealthbarScript>().MaxHealth;
        }
    }



    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "2dplayer")
        {
            ShowSpaceshipInventory = false;
            PlayerInShipRegion = false;
            player.GetComponent<PlayerControl2d>().ShowPressEText = false;
        }
    }
}

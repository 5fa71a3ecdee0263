/*
 * Hands the player this item when the 2D player touches it with nothing in its hover slot, and
 * then removes the item from the world.
 */
using UnityEngine;

public class PhysicalItemScript : MonoBehaviour
{
    public GameObject Item;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "2dplayer" && collision.gameObject.GetComponent<PlayerControl2d>().InventoryHoverItem == null)
        {
            collision.gameObject.GetComponent<PlayerControl2d>().InventoryHoverItem = Item;
            collision.gameObject.GetComponent<PlayerControl2d>().IsInventoryHoverItem = true;
            Destroy(gameObject);
        }
    }
}

/*
 * Gives the 2D player its XP and gold on contact, then removes itself.
 */
using UnityEngine;

public class SimpleCollectableScript : MonoBehaviour
{
    public float XPAmount;
    public int GoldAmount;

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "2dplayer")
        {
            collision.gameObject.GetComponent<PlayerControl2d>().AddXPAndGold(XPAmount, GoldAmount);
            Destroy(gameObject);
        }
    }
}

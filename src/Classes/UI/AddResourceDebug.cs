/*
 * Grants the player fixed amounts through PlayerControl2d when a button is pressed, with the
 * serialized type choosing which call runs; Update must first find and cache the player.
 */
using UnityEngine;

public class AddResourceDebug : MonoBehaviour
{
    [SerializeField]
    private int type;
    private GameObject Player;

    // Start is called before the first frame update
    void Start()
    {
    }
    public void OnButtonPressed()
    {
        // A type outside 0, 1 or 2 matches no branch, so the press does nothing.
        if (type == 0)
        {
            Player.GetComponent<PlayerControl2d>().AddXPAndGold(0, 10000);
        }
        if (type == 1)
        {
            Player.GetComponent<PlayerControl2d>().AddXPAndGold(10000, 0);
        }
        if (type == 2)
        {
            Player.GetComponent<PlayerControl2d>().AddBosscoins(20);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The search repeats every frame until an object tagged 2dplayer exists, then the cached
        // reference is kept.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("2dplayer");
        }
    }
}

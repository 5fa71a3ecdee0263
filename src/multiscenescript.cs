/*
 * Holds a galaxy number set through SetGalaxyID.
 */
using UnityEngine;

public class multiscenescript : MonoBehaviour
{
    public int GalaxyID;

    public void SetGalaxyID(int id)
    {
        GalaxyID = id;
    }
}

/*
 * Holds one public reference to a drone GameObject.
 */
using UnityEngine;

public class DroneReferenceScript : MonoBehaviour
{
    public GameObject TheDroneObject;
}

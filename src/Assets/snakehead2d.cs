using UnityEngine;

public class snakehead2d : MonoBehaviour
{
    public bool IsInFloor;
    public float InFloorTimer;

    void Update()
    {
        if (IsInFloor)
        {
            InFloorTimer += Time.deltaTime;
        }
        else
        {
            InFloorTimer = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FloorSquare")
        {
            IsInFloor = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "FloorSquare")
        {
            IsInFloor = false;
        }
    }
}

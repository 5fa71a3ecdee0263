using UnityEngine;

/// <summary>
/// Moves a cursor graphic to the mouse each frame while the hardware cursor stays hidden. Escape
/// toggles the hardware cursor.
/// </summary>
public class cursorscript : MonoBehaviour
{
    private bool cursortoggle;

    // Start is called before the first frame update
    void Start()
    {
        
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {

        Vector3 mousepos = Input.mousePosition;

        // Offset 20 pixels right and down so the graphic sits beside the pointer.
        transform.position = new Vector3(mousepos.x + 20, mousepos.y - 20, mousepos.z + 9.5f);

        if (cursortoggle)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.visible = false;
        }

        // The toggle is read above before it changes, so Escape takes effect on the next frame.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            cursortoggle = !cursortoggle;
        }
        
    }
}

using UnityEngine;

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

        Vector3 temp = Input.mousePosition;

        transform.position = new Vector3(temp.x + 20, temp.y - 20, temp.z + 9.5f);

        if (cursortoggle)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.visible = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            cursortoggle = !cursortoggle;
        }
        
    }
}

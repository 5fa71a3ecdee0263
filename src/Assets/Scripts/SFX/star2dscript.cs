/*
 * Follows a camera's x and y every late frame at a fixed z of 20000 and scales with that camera's
 * orthographic size; SetStarVariables sets the size factor and an opaque tint.
 */
using UnityEngine;

public class star2dscript : MonoBehaviour
{
    public GameObject cam;
    public float Size =1;

    public GameObject[] VisualPlanets;

    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetStarVariables(Color TheColour,float s)
    {
        Size = s;
        Color OpaqueColour = new Color(TheColour.r, TheColour.g, TheColour.b, 1);

        GetComponent<ParticleSystem>().startColor = OpaqueColour;
        GetComponent<SpriteRenderer>().color = OpaqueColour;

    }

    // Update is called once per frame
    void LateUpdate()
    {

        transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, 20000);

       // Scale grows with zoom: orthographicSize 10 and Size 2 give 10 * 2 / 20 = 1.
       float Divider = cam.GetComponent<Camera>().orthographicSize * Size / 20;

        transform.localScale = new Vector3(Divider, Divider, 1);
    }
}

using System.Linq;
using UnityEngine;

public class AtmosphereReferences : MonoBehaviour
{
    /*
        A class to log references to the front and back parallax layers of an atmosphere, for easier access from other classes.
    */
    public GameObject AtmosphereFront;
    public GameObject AtmosphereBack;

    [SerializeField]
    private Color AtmosphereColour;

    /// <summary>
    /// Only the RGB of Colour reaches the renderers; each layer gets its own alpha instead. Both
    /// layers need a SpriteRenderer.
    /// </summary>
    public void SetAtmosphereColour(Color Colour, float FrontAlpha, float BackAlpha)
    {
        AtmosphereColour = Colour;
        AtmosphereFront.GetComponent<SpriteRenderer>().color = new Color(AtmosphereColour.r, AtmosphereColour.g, AtmosphereColour.b, FrontAlpha);
        AtmosphereBack.GetComponent<SpriteRenderer>().color = new Color(AtmosphereColour.r, AtmosphereColour.g, AtmosphereColour.b, BackAlpha);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
}

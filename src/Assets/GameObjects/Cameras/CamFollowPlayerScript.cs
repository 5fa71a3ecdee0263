/*
 * Camera that follows and rotates with the player, zooms with the scroll wheel, and uses different
 * zoom ranges on the surface and inside the ship. Update reads the scroll into currzoom unless the
 * player is in build mode. It then applies a one-time preset whenever MainSceneManager's
 * PlayerInsideShip changes, clamps the zoom, and writes orthographicSize. It also sets global
 * shader values every frame. OnRenderImage draws the frame through mat only when
 * IsHeatEffectShader is set.
 */
using UnityEngine;

public class CamFollowPlayerScript : MonoBehaviour
{
    private GameObject player;

    private float minzoom = 60f;
    private float maxzoom = 500f;
    private float currzoom = 80f;

    private float lerpvalue = .1f;

    [SerializeField] private float ScrollSensitivity = 10f;

    /// <summary>
    /// Each flag turns true once its preset has been applied and is reset while the other mode is
    /// active. So a preset runs once per entry into a mode and overrides the zoom the player had.
    /// </summary>
    private bool OneTimeChangeToShip;

    private bool OneTimeChangeToSurface;

    private GameObject MainSceneManager;

    public bool IsHeatEffectShader;
    [SerializeField] private Color TheColor;

    [SerializeField] private Vector4 MultValue = new Vector4(0, 0, 0, 1);
    [Header("Shader Stuff")]
    [SerializeField] private Texture NoiseTexture;

    [SerializeField] private Texture RadialTexture;

    [SerializeField] private float DistortStrength = 1;
    [SerializeField] private float DistortSpeed = 1;

    [SerializeField] private float SineScale = .01f;

    [SerializeField] private float SineSpeed = 20;

    public Material mat;

    // Start is called before the first frame update
    void Start()
    {
        MainSceneManager = GameObject.FindGameObjectWithTag("MainSceneManager");

        player = GameObject.FindGameObjectWithTag("2dplayer");
    }

    // Update is called once per frame
    void Update()
    {
        //zoom the camera
        if (!player.GetComponent<PlayerControl2d>().IsBuildMode)
        {
            float ScrollWheelDelta = Input.GetAxis("Mouse ScrollWheel");

            // Scrolling up lowers currzoom, which zooms in. Example on the surface with
            // sensitivity 20: 180 becomes 160.
            if (ScrollWheelDelta > 0.0F)
            {
                currzoom -= ScrollSensitivity;
            }
            else if (ScrollWheelDelta < 0.0F)
            {
                currzoom += ScrollSensitivity;
            }
        }

        //update zoom stuff
        if (!MainSceneManager.GetComponent<MainSceneManager>().PlayerInsideShip)
        {
            OneTimeChangeToShip = false;

            // Both flags start false, so on the first frame one of the presets runs and replaces
            // the serialized ScrollSensitivity.
            if (!OneTimeChangeToSurface)
            {
                maxzoom = 500f;
                ScrollSensitivity = 20;
                currzoom = 180;
                OneTimeChangeToSurface = true;
            }
        }
        else
        {
            OneTimeChangeToSurface = false;

            if (!OneTimeChangeToShip)
            {
                maxzoom = 20000;
                ScrollSensitivity = 500;
                currzoom = 5000;
                OneTimeChangeToShip = true;
            }
        }

        // The clamp runs after the preset, so the ship range reaches 20000. Example: the ship
        // preset of 5000 stays as it is, and scrolling out by 500 a step stops at 20000.
        if (currzoom <= minzoom)
        {
            currzoom = minzoom;
        }

        if (currzoom >= maxzoom)
        {
            currzoom = maxzoom;
        }

        //set zoom
        GetComponent<Camera>().orthographicSize = currzoom;

        //update position


        Vector3 lookPos = new Vector3(player.transform.position.x, player.transform.position.y, -40);

        // On the surface the camera moves 10% of the remaining distance each frame, a per-frame
        // rather than time-based smoothing. Inside the ship it snaps straight to the player. The z
        // value stays fixed at -40.
        if (!MainSceneManager.GetComponent<MainSceneManager>().PlayerInsideShip)
        {
            transform.position = Vector3.Lerp(transform.position, lookPos, lerpvalue);
        }
        else
        {
            transform.position = lookPos;
        }
        

        transform.rotation = player.transform.rotation;

        // These global properties are pushed every frame, so any shader declaring these names sees
        // the Inspector values live.
        Shader.SetGlobalVector("_MultValue",MultValue);
        Shader.SetGlobalColor("TheColor",TheColor);
        Shader.SetGlobalTexture("Noise", NoiseTexture);
        Shader.SetGlobalTexture("Strength Filter", RadialTexture);
        Shader.SetGlobalFloat("Distort Strength",DistortStrength);
        Shader.SetGlobalFloat("Distort Speed",DistortSpeed);
        Shader.SetGlobalFloat("SineScale",SineScale);
        Shader.SetGlobalFloat("SineSpeed",SineSpeed);
    }

    /// <summary>
    /// When the effect is off, Blit copies the image with no material.
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (IsHeatEffectShader)
        {
            Graphics.Blit(source, destination, mat);
        }
        else
        {
            Graphics.Blit(source,destination);
        }
    }
}

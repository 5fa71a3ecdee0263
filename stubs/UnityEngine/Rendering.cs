// Stand-in for the Unity engine: camera, sprites, textures, lines, particles, shaders and audio.
// Nothing is drawn or heard; each keeps the values the scripts set.
namespace UnityEngine
{
    /// <summary>
    /// Types only hold fields; methods cover camera lookup, fixed-screen point mapping, line copy
    /// and an audio flag.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Material : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    if (go.GetComponent<Camera>() != null)
                    {
                        return go.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        // A pixel of the 1920x1080 screen to the world, through the camera's position and size.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / 540f;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x - 960) * unitsPerPixel, at.y + (position.y - 540) * unitsPerPixel, position.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class LineRenderer : Component
    {
        internal Vector3[] Positions = new Vector3[0];

        public void SetPositions(Vector3[] positions)
        {
            Positions = (Vector3[])positions.Clone();
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// These store nothing, unlike Unity, which sets global shader values.
    /// </summary>
    public static class Shader
    {
        public static void SetGlobalVector(string name, Vector4 value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
        public static void SetGlobalFloat(string name, float value) { }
    }

    /// <summary>
    /// dest stays unchanged here, unlike Unity's Blit, which draws source into it.
    /// </summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}

// Stand-in for the Unity engine: camera, renderers, sound and particles. Nothing is drawn or heard:
// they hold what they would show, for the host to print. Missing art is a named blank.
using System.Linq;

namespace UnityEngine
{
    // Orthographic, looking straight down at the x-z plane: screen up is +z, screen right is +x,
    // pixels from the bottom left.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3((position.x - c.x) * PixelsPerUnit + Screen.width / 2f, (position.z - c.z) * PixelsPerUnit + Screen.height / 2f, c.y - position.y);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            var c = transform.position;
            var origin = new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y, c.z + (position.y - Screen.height / 2f) / PixelsPerUnit);
            return new Ray(origin, new Vector3(0, -1, 0));
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public sealed class Material
    {
        public Color color = Color.white;
    }

    public sealed class Sprite : Object { }

    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
    }

    public sealed class AudioClip : Object { }

    // No sound device: playing a clip has no effect beyond the listener's volume.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    // Alive while it plays: for its duration, or until stopped when it loops. It plays on creation.
    public sealed class ParticleSystem : Component
    {
        const float duration = 1;
        public bool loop;
        public bool enableEmission = true;
        bool playing;
        float startTime;

        internal override void OnCreate() => Play();

        public void Play() => Play(true);
        public void Stop() => Stop(true);

        public void Play(bool withChildren)
        {
            foreach (var p in Family(withChildren)) { p.playing = true; p.startTime = Time.time; }
        }

        public void Stop(bool withChildren)
        {
            foreach (var p in Family(withChildren)) p.playing = false;
        }

        public bool IsAlive(bool withChildren) => Family(withChildren).Any(p => p.playing && (p.loop || Time.time < p.startTime + duration));

        ParticleSystem[] Family(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
    }
}

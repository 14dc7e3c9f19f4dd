// Stand-in for the Unity engine's camera, screen, sprites and audio (Camera, Screen, SpriteRenderer,
// Sprite, AudioSource, AudioClip): nothing is drawn or heard; the state is kept for the host to show.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize { get; set; } = 5;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>
        /// For an orthographic camera: from the screen point straight ahead.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 offset = new Vector3((position.x / Screen.width * 2 - 1) * orthographicSize * aspect, (position.y / Screen.height * 2 - 1) * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.forward);
        }
    }

    /// <summary>
    /// A phone held upright.
    /// </summary>
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>
    /// A blank placeholder of a size, in world units.
    /// </summary>
    public class Sprite : Object
    {
        internal readonly Vector3 size;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector3(width, height, 0);
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Sprite sprite { get; set; }
        public Bounds bounds => new Bounds(transform.position, sprite ? sprite.size : Vector3.zero);
    }

    public class AudioClip : Object
    {
        internal AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
    }
}

// Stand-in for Unity engine's scene and display classes: UnityEngine.Camera, Screen, Canvas,
// CanvasGroup, CanvasRenderer, SpriteRenderer, ParticleSystem and AudioSource. Nothing is drawn or
// played; they keep the values the game sets.
namespace UnityEngine
{
    /// <summary>A portrait phone screen.</summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_OrthographicSize = 5f;

        /// <summary>The first camera on an active object (there are no tags here).</summary>
        public static Camera main
        {
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = System.Math.Clamp(value, 0f, 1f); }
        }
    }

    public class CanvasRenderer : Component
    {
    }

    public class SpriteRenderer : Component
    {
        [SerializeField]
        private Color m_Color = new Color(1f, 1f, 1f, 1f);

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float volume { get; set; } = 1f;
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;

        public void Play()
        {
        }

        public void PlayDelayed(float delay)
        {
        }

        public void Pause()
        {
        }

        public void Stop()
        {
        }
    }
}

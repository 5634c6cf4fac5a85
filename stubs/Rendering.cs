// Stand-in for the Unity engine (not Unity's code): nothing is drawn. Sprites are blank placeholders
// with a size; renderers only have bounds, checked against the view of the object tagged "MainCamera".
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder sprite: a name and a size in world units.</summary>
    public class Sprite : Object
    {
        internal readonly Vector2 size;

        public Sprite(string name, float width = 0.16f, float height = 0.16f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Renderer : Component
    {
        internal bool visible;
        internal bool enabled = true;

        internal virtual Vector2 Size => Vector2.zero;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Size.x * System.Math.Abs(s.x), Size.y * System.Math.Abs(s.y)));
            }
        }

        /// <summary>Orthographic half-height of the camera's view, in world units.</summary>
        internal const float ViewHalfHeight = 2.325f;

        /// <summary>Sends OnBecameVisible / OnBecameInvisible when a renderer enters or leaves the camera's view.</summary>
        internal static void UpdateVisibility()
        {
            GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
            if (cam == null) return;
            float halfWidth = ViewHalfHeight * Screen.width / Screen.height;
            var view = new Bounds(cam.transform.position, new Vector3(halfWidth * 2, ViewHalfHeight * 2));
            foreach (Renderer r in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Renderer>()).ToList())
            {
                bool now = r.enabled && r.Size != Vector2.zero && view.Intersects(r.bounds);
                if (now == r.visible) continue;
                r.visible = now;
                Engine.SendMessage(r.gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public string sortingLayerName = "Default";

        internal override Vector2 Size => sprite != null ? sprite.size : Vector2.zero;
    }

    public class CanvasRenderer : Component
    {
        Color color = Color.white;
        public Color GetColor() => color;
        public void SetColor(Color color) => this.color = color;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

// Stand-in for the Unity engine's built-in components and services that the project calls: sprites,
// text meshes, the animator (records triggers), particle systems (alive for a set time), audio
// (PlayOneShot prints "sound: <clip>"), 2D box colliders and raycasts, the orthographic camera,
// IMGUI buttons (clicked by the host) and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A named placeholder picture.</summary>
    public class Sprite : Object
    {
        public Sprite(string _name) { name = _name; }
    }

    /// <summary>A named placeholder sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string _name) { name = _name; }
    }

    public class Renderer : Component { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> m_triggers = new List<string>();

        public void SetTrigger(string _name) { m_triggers.Add(_name); }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float duration = 1f;
        private float m_startTime = -1f;

        /// <summary>True for `duration` seconds from the first time it is asked.</summary>
        public bool IsAlive()
        {
            if (m_startTime < 0) m_startTime = Time.time;
            return Time.time < m_startTime + duration;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip _clip) { Engine.Print("sound: " + _clip.name); }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal void Bounds(out Vector2 _min, out Vector2 _max)
        {
            Vector3 c = transform.position;
            Vector3 s = transform.lossyScale;
            float hx = Math.Abs(size.x * s.x) / 2f;
            float hy = Math.Abs(size.y * s.y) / 2f;
            _min = new Vector2(c.x - hx, c.y - hy);
            _max = new Vector2(c.x + hx, c.y + hy);
        }

        internal bool Contains(Vector2 _point)
        {
            Bounds(out Vector2 min, out Vector2 max);
            return _point.x >= min.x && _point.x <= max.x && _point.y >= min.y && _point.y <= max.y;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        private static IEnumerable<BoxCollider2D> Boxes()
        {
            foreach (BoxCollider2D box in Engine.Find<BoxCollider2D>())
                if (box.enabled) yield return box;
        }

        /// <summary>The first box hit along the ray on the layers of the mask; an origin inside a box hits it.</summary>
        public static RaycastHit2D Raycast(Vector2 _origin, Vector2 _direction, float _distance, int _layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
            float len = (float)Math.Sqrt(_direction.x * _direction.x + _direction.y * _direction.y);
            Vector2 d = new Vector2(_direction.x / len, _direction.y / len);
            foreach (BoxCollider2D box in Boxes())
            {
                if (((1 << box.gameObject.layer) & _layerMask) == 0) continue;
                box.Bounds(out Vector2 min, out Vector2 max);
                float t0 = 0f, t1 = _distance;
                if (!Slab(_origin.x, d.x, min.x, max.x, ref t0, ref t1) || !Slab(_origin.y, d.y, min.y, max.y, ref t0, ref t1)) continue;
                if (t0 < best.distance) best = new RaycastHit2D { collider = box, distance = t0 };
            }
            return best;
        }

        private static bool Slab(float _o, float _d, float _min, float _max, ref float _t0, ref float _t1)
        {
            if (Math.Abs(_d) < 1e-9f) return _o >= _min && _o <= _max;
            float a = (_min - _o) / _d, b = (_max - _o) / _d;
            _t0 = Math.Max(_t0, Math.Min(a, b));
            _t1 = Math.Min(_t1, Math.Max(a, b));
            return _t0 <= _t1;
        }

        /// <summary>The collider at the point nearest the camera (smallest z).</summary>
        public static Collider2D OverlapPoint(Vector2 _point)
        {
            BoxCollider2D best = null;
            foreach (BoxCollider2D box in Boxes())
                if (box.Contains(_point) && (best == null || box.transform.position.z < best.transform.position.z)) best = box;
            return best;
        }
    }

    /// <summary>Orthographic: orthographicSize is half the screen height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Find<Camera>())
                    if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 _screen)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (_screen.x - Screen.width / 2f) * UnitsPerPixel, p.y + (_screen.y - Screen.height / 2f) * UnitsPerPixel, p.z + _screen.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 _world)
        {
            Vector3 p = transform.position;
            return new Vector3((_world.x - p.x) / UnitsPerPixel + Screen.width / 2f, (_world.y - p.y) / UnitsPerPixel + Screen.height / 2f, _world.z - p.z);
        }
    }

    /// <summary>IMGUI: a button is true in the frame after the host clicked the button with that text.</summary>
    public static class GUI
    {
        private static string s_click;
        private static readonly List<string> s_drawn = new List<string>();

        /// <summary>The texts of the buttons drawn in the last frame.</summary>
        public static IList<string> Drawn { get { return s_drawn; } }

        public static void Click(string _text) { s_click = _text; }

        internal static void BeginFrame() { s_drawn.Clear(); }

        public static bool Button(Rect _position, string _text)
        {
            s_drawn.Add(_text);
            if (_text != s_click) return false;
            s_click = null;
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }
}

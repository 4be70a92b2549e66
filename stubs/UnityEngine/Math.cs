// Stand-in for the Unity engine's value types: Vector2, Vector3, Quaternion (turns about z), Color,
// Rect, Random and AnimationCurve (linear between keys).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y) { x = _x; y = _y; }

        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator -(Vector2 _a) { return new Vector2(-_a.x, -_a.y); }
        public static implicit operator Vector2(Vector3 _v) { return new Vector2(_v.x, _v.y); }
        public static implicit operator Vector3(Vector2 _v) { return new Vector3(_v.x, _v.y, 0); }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
        public static Vector3 operator *(Vector3 _a, float _d) { return new Vector3(_a.x * _d, _a.y * _d, _a.z * _d); }

        public static Vector3 Scale(Vector3 _a, Vector3 _b) { return new Vector3(_a.x * _b.x, _a.y * _b.y, _a.z * _b.z); }

        public static Vector3 Lerp(Vector3 _a, Vector3 _b, float _t)
        {
            _t = Math.Clamp(_t, 0f, 1f);
            return _a + (_b - _a) * _t;
        }

        public static float Distance(Vector3 _a, Vector3 _b)
        {
            Vector3 d = _a - _b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float _x, float _y, float _z, float _w) { x = _x; y = _y; z = _z; w = _w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Only the turn about z is taken.</summary>
        public static Quaternion Euler(Vector3 _euler)
        {
            // Unity's Euler applies the x and y angles too; here they are dropped, so Euler(new
            // Vector3(90, 0, 30)) gives the same rotation as a plain 30-degree turn about z.
            double half = _euler.z * Math.PI / 360.0;
            return new Quaternion(0, 0, (float)Math.Sin(half), (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion _q) { return new Quaternion(-_q.x, -_q.y, -_q.z, _q.w); }

        public static Quaternion operator *(Quaternion _a, Quaternion _b)
        {
            return new Quaternion(
                _a.w * _b.x + _a.x * _b.w + _a.y * _b.z - _a.z * _b.y,
                _a.w * _b.y - _a.x * _b.z + _a.y * _b.w + _a.z * _b.x,
                _a.w * _b.z + _a.x * _b.y - _a.y * _b.x + _a.z * _b.w,
                _a.w * _b.w - _a.x * _b.x - _a.y * _b.y - _a.z * _b.z);
        }

        public static Vector3 operator *(Quaternion _q, Vector3 _v)
        {
            Quaternion r = _q * new Quaternion(_v.x, _v.y, _v.z, 0) * Inverse(_q);
            return new Vector3(r.x, r.y, r.z);
        }

        private static float Dot(Quaternion _a, Quaternion _b) { return _a.x * _b.x + _a.y * _b.y + _a.z * _b.z + _a.w * _b.w; }

        public static Quaternion Lerp(Quaternion _a, Quaternion _b, float _t)
        {
            _t = Math.Clamp(_t, 0f, 1f);
            float s = Dot(_a, _b) < 0 ? -1f : 1f;
            Quaternion q = new Quaternion(_a.x + (_b.x * s - _a.x) * _t, _a.y + (_b.y * s - _a.y) * _t, _a.z + (_b.z * s - _a.z) * _t, _a.w + (_b.w * s - _a.w) * _t);
            float n = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        /// <summary>Angle in degrees between two rotations.</summary>
        public static float Angle(Quaternion _a, Quaternion _b)
        {
            float d = Math.Min(Math.Abs(Dot(_a, _b)), 1f);
            return d > 0.999999f ? 0f : (float)(Math.Acos(d) * 2.0 * 180.0 / Math.PI);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
        public Color(float _r, float _g, float _b) : this(_r, _g, _b, 1f) { }

        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float _x, float _y, float _width, float _height) { x = _x; y = _y; width = _width; height = _height; }
    }

    public static class Random
    {
        private static System.Random s_random = new System.Random();

        public static void InitState(int _seed) { s_random = new System.Random(_seed); }

        /// <summary>min inclusive, max exclusive.</summary>
        public static int Range(int _min, int _max) { return _max <= _min ? _min : s_random.Next(_min, _max); }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float _time, float _value) { time = _time; value = _value; }
    }

    /// <summary>
    /// Unity's curve interpolates between keys along their tangents, so its values between keys
    /// differ from the straight-line ones computed here.
    /// </summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] _keys) { m_keys = _keys; }

        /// <summary>Linear between keys, held at the first and last key outside them.</summary>
        public float Evaluate(float _time)
        {
            if (m_keys.Length == 0) return 0f;
            if (_time <= m_keys[0].time) return m_keys[0].value;
            for (int i = 1; i < m_keys.Length; i++)
            {
                Keyframe a = m_keys[i - 1];
                Keyframe b = m_keys[i];
                if (_time <= b.time) return a.value + (b.value - a.value) * (_time - a.time) / (b.time - a.time);
            }
            return m_keys[m_keys.Length - 1].value;
        }
    }
}

// Stand-in for the Unity engine (UnityEngine): the built-in components the game uses. Each keeps
// its state plainly: no animation, no physics solving, no sound, no drawing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Keeps the state last played; animation events are the host's to send.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public enum ForceMode2D { Force, Impulse }
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum RigidbodyConstraints2D { None, FreezePositionX, FreezePositionY, FreezeRotation = 4 }

    /// <summary>Keeps its velocity, which forces change; the host delivers collisions.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Force becomes velocity at once over a fixed 1/60 s, where Unity applies it in the
            // next physics step over Time.fixedDeltaTime: force (60, 0) on mass 2 adds (0.5, 0).
            velocity += (mode == ForceMode2D.Impulse ? force : force * (1 / 60f)) / mass;
        }

        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity.
        /// </summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force) { AddForce(force, mode); }
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class HingeJoint2D : Behaviour
    {
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public class MaterialPropertyBlock
    {
        internal Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { values[name] = value; }
        public void SetColor(string name, Color value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
        public Color GetColor(string name) { return values.TryGetValue(name, out object v) ? (Color)v : default(Color); }
        public override string ToString() { return string.Join(", ", values.Select(p => p.Key + " " + p.Value)); }
    }

    public class SpriteRenderer : Component
    {
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.values = new Dictionary<string, object>(block.values); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block.values = new Dictionary<string, object>(properties.values); }
    }

    public class GUILayoutOption { }

    /// <summary>Keeps the labels that the last frame drew.</summary>
    public static class GUILayout
    {
        public static List<string> labels = new List<string>();
        public static void Label(string text, params GUILayoutOption[] options) { labels.Add(text); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
    }
}

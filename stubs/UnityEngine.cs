// A plain stand-in for the Unity engine, which can't be had here: what src/ and example/ call.
namespace UnityEngine;

public enum KeyCode { Space, Escape, W, A, S, D, UpArrow, LeftArrow, DownArrow, RightArrow }

#pragma warning disable 660, 661
public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static readonly Vector3 zero;
    public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
    /// <summary>
    /// A zero vector gives NaN components here; Unity's normalized returns the zero vector for a
    /// vector that short.
    /// </summary>
    public Vector3 normalized { get { return this * (1 / magnitude); } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return a + -b; }
    public static Vector3 operator -(Vector3 a) { return a * -1; }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }

    public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
}

// a turn about the y axis, the only one src/ uses
public struct Quaternion
{
    private float mAngle;

    /// <summary>
    /// The x and z angles are ignored here, leaving only the turn about y; Unity builds the
    /// rotation from all three.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) { return new Quaternion { mAngle = y * MathF.PI / 180 }; }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var cos = MathF.Cos(q.mAngle);
        var sin = MathF.Sin(q.mAngle);
        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Every frame lasts exactly a sixtieth of a second here, scaled by timeScale; Unity measures
    /// the real frame time before scaling.
    /// </summary>
    public static float deltaTime { get { return timeScale / 60; } }
    public static float smoothDeltaTime { get { return deltaTime; } }
}

// set by the start each frame
public static class Input
{
    public static List<KeyCode> held = new List<KeyCode>(), heldBefore = held;

    public static bool GetKey(KeyCode key) { return held.Contains(key); }
    public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
}

public static class Application
{
    public static string levelAsked;
    public static bool quitAsked;

    public static void LoadLevel(string name) { levelAsked = name; }
    public static void Quit() { quitAsked = true; }
}

public static class Screen
{
    public static int width = 800, height = 600;
}

public struct Rect
{
    public Rect(float x, float y, float width, float height) { }
}

public static class GUI
{
    public static string label;

    public static void Label(Rect position, string text) { label = text; }
}

public class GameObject
{
    public string tag;
    public List<Component> components = new List<Component>();

    public GameObject() { AddComponent<Transform>(); }

    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
}

public class Component
{
    public GameObject gameObject;
    public Transform transform { get { return gameObject.GetComponent<Transform>(); } }
    public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
    public string tag { get { return gameObject.tag; } }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }
public class Camera : Behaviour { }
public class Collider : Component { }
public class Collision { }

public class Transform : Component
{
    public Vector3 position, forward = new Vector3(0, 0, 1);

    public void LookAt(Transform target) { forward = (target.position - position).normalized; }
}

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;

    public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }
}

public class AudioSource : Component
{
    public bool played;

    public void Play() { played = true; }
}

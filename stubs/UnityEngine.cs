// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, doing the
// engine's work plainly (objects, transforms, frames, input, clips, triggers, raycasts); no renderer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal Object Copy() => (Object)MemberwiseClone();

        // Copies the object with its children and components; references inside the copy point at the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(component);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
                        else if (value is Object[] items)
                        {
                            var array = (Object[])items.Clone();
                            for (int i = 0; i < array.Length; i++)
                                if (array[i] != null && map.TryGetValue(array[i], out var m)) array[i] = m;
                            field.SetValue(component, array);
                        }
                    }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (var component in original.components.Skip(1))
            {
                var c = (Component)component.Copy();
                c.gameObject = copy;
                copy.components.Add(c);
                map[component] = c;
            }
            foreach (var child in original.transform.children)
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        // The object goes at the end of the frame.
        public static void Destroy(GameObject obj) => World.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, unlike Unity, which also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // No Awake or OnEnable is sent, unlike Unity, which calls Awake on an added script
            // during AddComponent.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag with no active object gives null here, and so does a tag that is not defined,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            World.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                // Keeps localPosition, so the world position moves with the new parent, unlike
                // Unity's parent setter, which keeps the world position.
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
        public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
        public static Vector3 operator *(Vector3 a, float f) => (N.Vector3)a * f;

        public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a, b);

        // Turns a toward b as directions while the length goes from a's to b's.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            float la = ((N.Vector3)a).Length(), lb = ((N.Vector3)b).Length();
            if (la == 0 || lb == 0) return N.Vector3.Lerp(a, b, t);
            N.Vector3 na = (N.Vector3)a / la, nb = (N.Vector3)b / lb;
            float dot = Math.Clamp(N.Vector3.Dot(na, nb), -1f, 1f);
            var across = nb - na * dot;
            if (across.Length() < 1e-6f) return N.Vector3.Lerp(a, b, t);
            float angle = MathF.Acos(dot) * t;
            return (na * MathF.Cos(angle) + N.Vector3.Normalize(across) * MathF.Sin(angle)) * (la + (lb - la) * t);
        }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, t));
        public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));

        public static Quaternion LookRotation(Vector3 direction)
        {
            var d = N.Vector3.Normalize(direction);
            if (float.IsNaN(d.X)) return identity;
            return Euler(-MathF.Asin(d.Y) * 180 / MathF.PI, MathF.Atan2(d.X, d.Z) * 180 / MathF.PI, 0);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v, a.q);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Time
    {
        /// <summary>
        /// Advances by a fixed timeScale/60 each World.Step and can be assigned, unlike Unity,
        /// where Time.time is read-only and follows real frame durations.
        /// </summary>
        public static float time;
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, W, A, S, D, Q, LeftShift, Mouse0, Mouse1 }

    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        static Vector3 lastMouse, mouseMove;

        internal static void NextFrame()
        {
            before = now;
            now = new HashSet<KeyCode>(held);
            mouseMove = mousePosition - lastMouse;
            lastMouse = mousePosition;
        }

        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
        public static bool anyKeyDown => now.Any(k => !before.Contains(k));
        /// <summary>
        /// Only the two mouse axes move; any other axis gives 0, unlike Unity's default input
        /// settings, where Horizontal and Vertical follow the arrow and WASD keys.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseMove.x * 0.1f : axis == "Mouse Y" ? mouseMove.y * 0.1f : 0;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Application
    {
        public static void Quit() => World.quit = true;
    }

    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }

    public static class SystemInfo
    {
        public static float batteryLevel = -1;
        public static BatteryStatus batteryStatus = BatteryStatus.Unknown;
        /// <summary>
        /// A fixed text, unlike Unity, which reports the actual graphics device.
        /// </summary>
        public static string graphicsDeviceName => "none (engine stand-in, no renderer)";
        public static string processorType =>
            (File.Exists("/proc/cpuinfo") ? File.ReadLines("/proc/cpuinfo").FirstOrDefault(l => l.StartsWith("model name"))?.Split(':')[1].Trim() : null)
            ?? System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
    }

    public class AnimationClip : Object
    {
        public float length = 1; // game seconds
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        AnimationClip playing;
        float started;

        public bool isPlaying => playing != null && Time.time - started < playing.length;

        // A clip that is already playing goes on; otherwise `clip` starts from its beginning.
        public void Play()
        {
            if (isPlaying && playing == clip) return;
            playing = clip;
            started = Time.time;
        }
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool mute;
        float level = 1, started;
        AudioClip playing;

        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }
        public bool isPlaying => playing != null && Time.time - started < playing.length;

        public void Play()
        {
            playing = clip;
            started = Time.time;
        }
    }

    public class AudioListener : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
        public float radius = 0.5f; // every collider overlaps as a sphere
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class SphereCollider : Collider { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active object with an enabled Camera, by creation order and ignoring tags,
        /// unlike Unity, which takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => World.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // From the screen point straight ahead, one unit a pixel.
        public Ray ScreenPointToRay(Vector3 point) => new Ray
        {
            origin = transform.position + transform.rotation * new Vector3(point.x, point.y, 0),
            direction = transform.rotation * new Vector3(0, 0, 1)
        };
    }

    public static class Physics
    {
        // The nearest collider that the ray passes through.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            foreach (var c in World.Colliders())
            {
                N.Vector3 toCenter = c.transform.position - ray.origin, dir = N.Vector3.Normalize(ray.direction);
                float along = N.Vector3.Dot(toCenter, dir), off2 = toCenter.LengthSquared() - along * along;
                if (off2 > c.radius * c.radius) continue;
                float enter = along - MathF.Sqrt(c.radius * c.radius - off2);
                if (enter < 0 || enter > nearest) continue;
                nearest = enter;
                hit.transform = c.transform;
            }
            return hit.transform != null;
        }
    }
}

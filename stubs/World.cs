// Stand-in for the Unity player loop: the scene's objects and one frame of the engine's work
// (Start, Update, navigation agents, trigger overlaps, destroyed objects, game time).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class World
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        public static string pendingScene;
        public static bool quit;
        internal static float sceneStart;

        // A prefab is an object kept out of the scene.
        public static void KeepOut(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (var child in prefab.transform.children) KeepOut(child.gameObject);
        }

        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
            pendingScene = null;
            sceneStart = Time.time;
        }

        internal static Collider[] Colliders() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        static MonoBehaviour[] Scripts(GameObject o) => o.components.OfType<MonoBehaviour>().ToArray();

        // Calls a method of the script, private or public, as Unity does; an exception is printed and the frame goes on.
        public static void Send(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e) { Console.WriteLine(script.GetType().Name + ": " + e.InnerException.Message); }
        }

        public static void Step()
        {
            Input.NextFrame();
            for (int i = 0; i < objects.Count; i++) // scripts made during Start start in the same pass
                foreach (var s in Scripts(objects[i]))
                    if (!s.started && s.enabled && objects[i].activeInHierarchy)
                    {
                        s.started = true;
                        Send(s, "Start");
                    }
            foreach (var o in objects.ToArray())
                foreach (var s in Scripts(o))
                    if (s.started && s.enabled && o.activeInHierarchy) Send(s, "Update");
            float step = Time.timeScale / 60;
            foreach (var agent in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<AI.NavMeshAgent>()).ToArray())
                agent.Step(step);
            Triggers();
            foreach (var o in destroyed) Remove(o);
            destroyed.Clear();
            Time.time += step;
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (var child in o.transform.children) Remove(child.gameObject);
        }

        // Colliders that begin to overlap send OnTriggerEnter(other) to the scripts on each one's object.
        static void Triggers()
        {
            var colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    foreach (var s in Scripts(a.gameObject)) Send(s, "OnTriggerEnter", b);
                    foreach (var s in Scripts(b.gameObject)) Send(s, "OnTriggerEnter", a);
                }
            touching = now;
        }
    }
}

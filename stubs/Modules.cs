// Stand-in for Unity's modules that the scripts use: UI (texts, buttons, scrollbars, dropdowns,
// input fields), events, video, navigation, and the namespaces they name without calling.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour { public string text = ""; }

    public class Button : Behaviour { public UnityEvent onClick = new UnityEvent(); }

    public class Scrollbar : Behaviour
    {
        float sizeValue, position;
        public float size { get => sizeValue; set => sizeValue = Math.Clamp(value, 0f, 1f); }
        public float value { get => position; set => position = Math.Clamp(value, 0f, 1f); }
    }

    public class Dropdown : Behaviour
    {
        /// <summary>
        /// Setting value fires nothing here and the event carries no index, unlike Unity, whose
        /// setter invokes onValueChanged with the new index.
        /// </summary>
        public int value;
        public UnityEvent onValueChanged = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public UnityEvent onEndEdit = new UnityEvent();
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public float length = 1; // game seconds, from the scene's start
        public bool isPlaying => Time.time - World.sceneStart < length;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }

        // Steps toward the destination at 3.5 units a second.
        internal void Step(float seconds)
        {
            if (!enabled || target == null) return;
            var left = destination - transform.position;
            float distance = Vector3.Distance(destination, transform.position), move = 3.5f * seconds;
            transform.position = distance <= move ? destination : transform.position + left * (move / distance);
        }
    }
}

namespace UnityEngine.SceneManagement { struct Scene { } }

namespace UnityEngine.Playables { struct Playable { } }

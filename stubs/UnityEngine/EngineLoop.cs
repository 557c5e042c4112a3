// Stand-in for the Unity engine: the messages (Awake, OnEnable, OnDisable, Start, Update,
// OnApplicationQuit), coroutines, time and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The part of the engine that the host drives: Frame() runs one frame.</summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Runs pending Starts, Updates, coroutines and destroys, then advances Time.time by Time.deltaTime.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Running())
                Send(behaviour, "Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (Object obj in destroyQueue.ToArray())
                Remove(obj);
            destroyQueue.Clear();
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        internal static IEnumerable<MonoBehaviour> Running() =>
            objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b != null && b.enabled && b.gameObject.activeInHierarchy);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>Sends Awake (once) and OnEnable, or OnDisable, down the hierarchy when it turns active or inactive.</summary>
        internal static void Propagate(GameObject go, bool active)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (go.activeInHierarchy != active)
                    return;
                if (active)
                    Enable(component);
                else if (component is MonoBehaviour behaviour && behaviour.onEnableSent)
                {
                    behaviour.onEnableSent = false;
                    Send(behaviour, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy == active)
                    Propagate(child.gameObject, active);
            }
        }

        internal static void Enable(Component component)
        {
            if (!(component is MonoBehaviour behaviour))
                return;
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && !behaviour.onEnableSent)
            {
                behaviour.onEnableSent = true;
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>Calls the named message, whatever its access and on base classes too; an exception goes to the log.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            if (!messages.TryGetValue((behaviour.GetType(), message), out MethodInfo method))
            {
                for (Type type = behaviour.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                }
                messages[(behaviour.GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy in this stub, unlike Unity, which sends both
        /// to the behaviours it destroys.
        /// </summary>
        private static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
                component.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        /// <summary>
        /// Every frame lasts a fixed 1/64 second in this stub, so each Frame raises Time.time by
        /// 0.015625; Unity measures each frame's real length.
        /// </summary>
        public static float deltaTime => 1f / 64;

        internal static int frameCount { get; set; }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>Sends OnApplicationQuit, then tells the host to stop through quitting.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in EngineLoop.Running())
                EngineLoop.Send(behaviour, "OnApplicationQuit");
            quitting?.Invoke();
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Task task;

        public bool isDone => task.IsCompleted;
    }

    /// <summary>Runs to its first yield at once, then on in the frames; it stops when its owner is gone or inactive.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private object waitFor;
        private int frame = -1;
        private float time;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            if (done || owner == null || !owner.gameObject.activeInHierarchy)
            {
                done = true;
                return;
            }
            bool ready = waitFor switch
            {
                WaitForSeconds wait => Time.time >= time + wait.seconds,
                Coroutine coroutine => coroutine.done,
                AsyncOperation operation => operation.isDone,
                _ => Time.frameCount > frame,
            };
            if (!ready)
                return;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
            waitFor = done ? null : routine.Current;
            frame = Time.frameCount;
            time = Time.time;
        }
    }
}

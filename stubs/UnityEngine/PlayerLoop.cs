// Stand-in for Unity's player loop: wakes, starts and updates behaviours, steps coroutines, unloads the scene.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public static class PlayerLoop {

        private static readonly List<GameObject> gameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> waking = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

        internal static readonly List<System.Action> callbacks = new List<System.Action>();

        /// <summary>
        /// One frame: Awake for new behaviours, Start, then time moves on, plug-in callbacks, FixedUpdate,
        /// Update and one step of each coroutine started before this frame's updates and done waiting.
        /// </summary>
        public static void RunFrame(float deltaTime) {
            while (waking.Count > 0) {
                MonoBehaviour[] woken = waking.ToArray();
                waking.Clear();
                behaviours.AddRange(woken);
                starting.AddRange(woken);
                Send(woken, "Awake");
            }
            MonoBehaviour[] started = starting.ToArray();
            starting.Clear();
            Send(started, "Start");

            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.unscaledTime += deltaTime;
            System.Action[] called = callbacks.ToArray();
            callbacks.Clear();
            foreach (System.Action callback in called) {
                callback();
            }
            KeyValuePair<MonoBehaviour, IEnumerator>[] running = coroutines.ToArray();
            // FixedUpdate runs once per frame with that frame's deltaTime. Unity runs it zero or
            // more times per frame on a fixed step.
            Send(behaviours.ToArray(), "FixedUpdate");
            Send(behaviours.ToArray(), "Update");
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> coroutine in running) {
                // Any other yielded value, an IEnumerator included, waits one frame here. Unity
                // runs a yielded IEnumerator as a nested coroutine.
                WaitForSeconds wait = coroutine.Value.Current as WaitForSeconds;
                if (coroutines.Contains(coroutine) && (wait == null || wait.end <= Time.time) && !coroutine.Value.MoveNext()) {
                    coroutines.Remove(coroutine);
                }
            }
        }

        /// <summary>
        /// Destroys every object, as loading another scene does.
        /// </summary>
        public static void Unload() {
            callbacks.Clear();
            foreach (GameObject gameObject in gameObjects.ToArray()) {
                Object.Destroy(gameObject);
            }
        }

        internal static void Add(GameObject gameObject) {
            gameObjects.Add(gameObject);
        }

        internal static void Add(MonoBehaviour behaviour) {
            waking.Add(behaviour);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        internal static void Destroy(GameObject gameObject) {
            gameObjects.Remove(gameObject);
            foreach (Component component in gameObject.Components) {
                if (component is MonoBehaviour behaviour) {
                    waking.Remove(behaviour);
                    starting.Remove(behaviour);
                    coroutines.RemoveAll(coroutine => coroutine.Key == behaviour);
                    Send(new[] { behaviour }, "OnDestroy");
                    behaviours.Remove(behaviour);
                }
            }
        }

        private static void Send(MonoBehaviour[] receivers, string message) {
            foreach (MonoBehaviour behaviour in receivers) {
                if (!behaviours.Contains(behaviour)) {
                    continue;
                }
                MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) {
                    // An exception thrown by a message leaves RunFrame and ends the frame. Unity
                    // logs the exception and goes on with the other behaviours.
                    method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
                }
            }
        }
    }
}

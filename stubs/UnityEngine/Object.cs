// Stand-in for Unity's object model: Object, GameObject and the components the scripts use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

    public class Object {

        public string name { get; set; }

        /// <summary>
        /// Copies the game object with copies of its components; new behaviours wake on the next frame.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            foreach (Component component in original.Components) {
                if (!(component is Transform)) {
                    // MemberwiseClone makes a shallow copy, so reference fields still point at the
                    // original's objects. Unity points references to the original's own parts at
                    // the copies instead.
                    copy.Add((Component)component.MemberwiseClone());
                }
            }
            return copy;
        }

        public static void Destroy(Object obj) {
            // Destruction, including OnDestroy, happens at once here. Unity waits until the
            // frame's updates have ended. A component passed here fails the cast, while Unity
            // destroys a single component.
            PlayerLoop.Destroy((GameObject)obj);
        }
    }

    public class GameObject : Object {

        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            Add(new Transform());
            PlayerLoop.Add(this);
        }

        public Transform transform {
            get { return (Transform)Components[0]; }
        }

        public T AddComponent<T>() where T : Component, new() {
            return (T)Add(new T());
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in Components) {
                if (component is T found) {
                    return found;
                }
            }
            return null;
        }

        internal Component Add(Component component) {
            component.gameObject = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour) {
                PlayerLoop.Add(behaviour);
            }
            return component;
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
    }

    public class MonoBehaviour : Component {

        public void StartCoroutine(IEnumerator routine) {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 position;
    }

    public class Camera : Component {
        public float orthographicSize;
    }

    public class Material : Object {

        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color color {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string name, Color color) {
            colors[name] = color;
        }

        public Color GetColor(string name) {
            Color color;
            colors.TryGetValue(name, out color);
            return color;
        }
    }
}

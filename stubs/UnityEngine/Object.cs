// Stand-in for the Unity engine: objects, components and behaviours of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Puts an active copy of the original's whole hierarchy into the scene; references inside
        /// the hierarchy point into the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            var root = CloneHierarchy(source, null, copies);
            root.name = source.name + "(Clone)";
            // This stub always makes the copy active, whereas Unity's Instantiate keeps the
            // original's active state.
            root.activeSelf = true;
            foreach (var copy in copies.Values.OfType<Component>()) {
                for (var type = copy.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        var value = field.GetValue(copy) as Object;
                        if ((object)value != null && copies.ContainsKey(value)) {
                            field.SetValue(copy, copies[value]);
                        }
                    }
                }
            }
            return (T)copies[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
            var copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.components.Clear();
            copies[source] = copy;
            foreach (var component in source.components) {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                copies[component] = clone;
                if (clone is MonoBehaviour behaviour) {
                    // Here Awake and Start wait for the next frame, whereas Unity calls Awake on
                    // an active clone inside Instantiate itself.
                    behaviour.awoken = behaviour.started = false;
                }
            }
            copy.transform = (Transform)copies[source.transform];
            copy.transform.children = new List<Transform>();
            copy.transform.parent = parent;
            if (parent != null) {
                parent.children.Add(copy.transform);
            }
            foreach (var child in source.transform.children) {
                CloneHierarchy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        /// <summary>
        /// Destroys a game object with its hierarchy; the scripts destroy no single component.
        /// </summary>
        public static void Destroy(Object obj) {
            // Only game objects can be destroyed in this stub: a component throws an invalid cast,
            // where Unity removes just that component. Destruction is also immediate here, while
            // Unity defers it to the end of the frame.
            var gameObject = (GameObject)obj;
            if (gameObject.transform.parent != null) {
                gameObject.transform.parent.children.Remove(gameObject.transform);
            }
            gameObject.DestroyHierarchy();
        }

        /// <summary>
        /// Finds an object of the type on an active object of the scene, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type) {
            return Engine.SceneComponents().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.SceneComponents().OfType<T>().ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; internal set; }

        internal bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.sceneObjects.Add(this);
        }

        /// <summary>
        /// Deactivating ends the coroutines of every behaviour in the hierarchy.
        /// </summary>
        public void SetActive(bool value) {
            activeSelf = value;
            if (!value) {
                foreach (var behaviour in Hierarchy().SelectMany(o => o.components).OfType<MonoBehaviour>()) {
                    behaviour.StopAllCoroutines();
                }
            }
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// A Transform added to the object replaces its transform, as a RectTransform does in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            if (component is Transform rect) {
                components.Remove(transform);
                transform = rect;
            }
            components.Add(component);
            return component;
        }

        internal IEnumerable<GameObject> Hierarchy() {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Hierarchy()));
        }

        internal void DestroyHierarchy() {
            foreach (var gameObject in Hierarchy().ToList()) {
                gameObject.SetActive(false);
                gameObject.destroyed = true;
                gameObject.components.ForEach(component => component.destroyed = true);
                Engine.sceneObjects.Remove(gameObject);
            }
        }
    }

    public class Transform : Component {
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;

        public Quaternion localRotation { get; set; }
        public Transform parent { get; internal set; }

        public Vector3 position {
            // World position here is the parent's position plus the local offset, ignoring the
            // parent's rotation and scale, which Unity applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays) {
            var worldPosition = position;
            if (parent != null) {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null) {
                newParent.children.Add(this);
            }
            if (worldPositionStays) {
                position = worldPosition;
            }
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition { get; set; }
    }

    public class MonoBehaviour : Component {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            var coroutine = new Coroutine(routine, this);
            Engine.coroutines.Add(coroutine);
            Engine.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) {
            coroutine.Stop();
        }

        public void StopAllCoroutines() {
            foreach (var coroutine in Engine.coroutines.Where(c => c.owner == this).ToList()) {
                coroutine.Stop();
            }
        }
    }
}

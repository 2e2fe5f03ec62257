// Stand-in for the Unity engine: scene objects, their components and the script base class.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The rotation argument is ignored and the original must be a GameObject; Unity applies
        /// the rotation and can also clone from a component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (GameObject)(Object)original;
            var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
            clone.SetActive(source.activeSelf);
            foreach (var component in source.components.Where(c => !(c is Transform)))
                clone.components.Add(component.CopyTo(clone));
            clone.transform.position = position;
            return (T)(Object)clone;
        }

        /// <summary>
        /// With no delay the object leaves the scene at once, and only game objects are accepted;
        /// Unity delays destruction to the end of the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
                Engine.After(t, null, () => Destroy(obj));
            else
                Engine.objects.Remove((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(System.Type componentType)
        {
            var component = (Component)System.Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, if it has one, on every script of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>A child keeps its offset from its parent and moves with it; rotation is not carried.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform above;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            get => above == null ? local : above.position + local;
            set => local = above == null ? value : value - above.position;
        }

        public Transform parent
        {
            get => above;
            set
            {
                var at = position;
                above = value;
                position = at;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localEulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Call(methodName));
        public void StartCoroutine(string methodName, object value) => Engine.Step(this, (IEnumerator)Call(methodName, value));
        public void Invoke(string methodName, float time) => Engine.After(time, this, () => Call(methodName));

        internal object Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, args);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}

// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members that src/ and the host's part call. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public enum Space { World, Self }

    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = PlayerLoop.Clone(original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// Only a GameObject can be destroyed here; passing a component throws
        /// InvalidCastException, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj) => PlayerLoop.Destroy((GameObject)obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// No OnEnable or OnDisable is sent here, unlike Unity, which sends them to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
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
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        Transform parentTransform;

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child keeps its offset from its parent, so that it moves with it.
        public Vector3 position
        {
            // The parent's rotation and scale are not applied, unlike Unity, where a child's world
            // position turns and scales with its parent.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                position = world;
            }
        }

        // Turns the object about z so that its x axis points along the vector.
        public Vector3 right
        {
            set => rotation = Quaternion.AboutZ((float)(Math.Atan2(value.y, value.x) * 180 / Math.PI));
        }

        public void Translate(float x, float y, float z) => Translate(x, y, z, Space.Self);

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            if (relativeTo == Space.Self)
            {
                double angle = Math.Atan2(rotation.z, rotation.w) * 2;
                float turnedX = (float)(x * Math.Cos(angle) - y * Math.Sin(angle));
                y = (float)(x * Math.Sin(angle) + y * Math.Cos(angle));
                x = turnedX;
            }
            position = position + new Vector3(x, y, z);
        }

        /// <summary>
        /// xAngle and yAngle are ignored here; Unity turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.AboutZ(zAngle);
    }
}

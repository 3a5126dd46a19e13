// Stand-in for the Unity engine, written for the scripts in src/: objects, components and the
// transform hierarchy, with only the members that those scripts call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// A component's name is its own field here, which AddComponent leaves unset, while in
        /// Unity a component's name is its object's name.
        /// </summary>
        public string name;

        /// <summary>
        /// Clones the original's object and its components with their field values. A list field
        /// is a fresh list in the clone, empty where the original's is null, as the serializer
        /// gives it.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = ((Component)(Object)original).gameObject;
            // Unlike Unity, the clone gets none of the original's children, every instance field
            // is copied whether serialized or not, and references to the original's parts are not
            // redirected to the clone's.
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (Component part in source.components)
            {
                if (part is Transform)
                {
                    continue;
                }
                Component clone = copy.AddComponent(part.GetType());
                for (System.Type type = part.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(part);
                        if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        {
                            value = value == null ? System.Activator.CreateInstance(field.FieldType) : System.Activator.CreateInstance(field.FieldType, value);
                        }
                        field.SetValue(clone, value);
                    }
                }
            }
            return (T)(Object)copy.GetComponent(original.GetType());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The object itself first, then its children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive objects are searched too, while Unity's default skips them.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                found = found ?? child.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        /// <summary>
        /// A new object belongs to the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool active
        {
            get { return activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds first what [RequireComponent] names and the object lacks.
        /// </summary>
        public Component AddComponent(System.Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (System.Type needed in required.types)
                {
                    if (GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            Component component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(System.Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// Only the active objects of the loaded scene.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while Unity throws.
            return Engine.objects.FindAll(obj => obj.tag == tag && obj.activeInHierarchy).ToArray();
        }
    }

    /// <summary>
    /// Position only: nothing in the game rotates or scales.
    /// </summary>
    public class Transform : Component
    {
        public Transform parent;
        public List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = parent;
            parent.children.Add(this);
            if (worldPositionStays)
            {
                localPosition = parent.InverseTransformPoint(world);
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return point - position;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class RequireComponent : System.Attribute
    {
        public System.Type[] types;

        public RequireComponent(params System.Type[] types)
        {
            this.types = types;
        }
    }
}

// Stand-in for Unity's UnityEngine, which is not here and is not rebuilt: only the members that the mod (src/)
// and the example call, written from those calls. It draws nothing and runs no physics.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies what it is given, as the engine does: a GameObject with its transform and components,
        // anything else field by field.
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Copy();
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        internal override Object Copy()
        {
            GameObject copy = new GameObject(name);
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components)
            {
                // Components are copied with MemberwiseClone, so arrays and references they hold,
                // such as a Weapon's attackEffects, stay shared with the original. Unity instead
                // copies arrays and points references within the copied object at its copies.
                Component clone = (Component)component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Transform
    {
        /// <summary>
        /// A plain field: setting parent or moving a parent never moves the children, unlike Unity,
        /// where children move with their parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        public void Translate(Vector3 translation)
        {
            position = new Vector3(position.x + translation.x, position.y + translation.y, position.z + translation.z);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 back
        {
            get { return new Vector3(0f, 0f, -1f); }
        }

        public static Vector3 operator *(Vector3 vector, float factor)
        {
            return new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
        }

        public static Vector3 operator /(Vector3 vector, float divisor)
        {
            return new Vector3(vector.x / divisor, vector.y / divisor, vector.z / divisor);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // An int from min up to, but not including, max.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}

// Stand-in for the Unity engine: a plain scene of GameObjects, components and vectors, so that the scripts build and run without Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Destroy here only unparents the object, so it leaves its parent's child list at once, while
    /// the object stays usable. Unity destroys the object itself, after the current frame's update.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.transform.SetParent(null);
    }
}

public class GameObject : Object
{
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() =>
        components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

    // calls the named method, public or not, on each component that has it
    public void SendMessage(string methodName, object value)
    {
        foreach (Component c in components)
        {
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
}

public class MonoBehaviour : Component
{
}

public class Collider2D : Component
{
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform parent;

    /// <summary>
    /// Position is a plain field here, so moving a parent leaves its children where they are. In
    /// Unity, position is in world space and children move with their parent.
    /// </summary>
    public Vector3 position;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public int GetSiblingIndex() => parent == null ? 0 : parent.children.IndexOf(this);

    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
    }
}

public class ExecuteInEditMode : Attribute
{
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

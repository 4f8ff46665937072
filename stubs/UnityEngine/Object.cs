// Stand-in for the Unity engine's objects, components and behaviours: only the members that src/
// calls and that the host in example/ needs to build scenes. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Copies the prefab with all its components and their field values, references to the
    /// prefab's own parts pointing at the copy's own; the copy joins the running scene.
    /// </summary>
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var part = original as Component;
        var prefab = part?.gameObject ?? (GameObject)(Object)original;
        var copy = new GameObject { tag = prefab.tag };
        copy.components.Clear();
        copy.components.AddRange(prefab.components.Select(component => component.Copy()));
        foreach (var component in copy.components)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value == prefab)
                        field.SetValue(component, copy);
                    else if (value is Component own && own.gameObject == prefab)
                        field.SetValue(component, copy.components[prefab.components.IndexOf(own)]);
                }
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        Engine.Add(copy);
        return (T)(part == null ? (Object)copy : copy.components[prefab.components.IndexOf(part)]);
    }

    /// <summary>
    /// The object leaves the scene at the end of the frame; its pending Invokes die now.
    /// </summary>
    public static void Destroy(Object obj)
    {
        var gameObject = (GameObject)obj;
        gameObject.destroyed = true;
        Engine.Invokes.RemoveAll(call => call.Owner.gameObject == gameObject);
    }

    public static T[] FindObjectsOfType<T>() where T : Component
    {
        return Engine.Objects.SelectMany(gameObject => gameObject.components).OfType<T>().ToArray();
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal readonly List<Component> components = new List<Component>();
    internal bool started;
    internal bool destroyed;

    public GameObject()
    {
        AddComponent<Transform>();
    }

    public GameObject gameObject => this;
    public Transform transform => (Transform)components[0];

    public T GetComponent<T>() where T : Component
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }

    internal Component Copy()
    {
        return (Component)MemberwiseClone();
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time)
    {
        InvokeRepeating(methodName, time, 0);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.Invokes.Add((this, methodName, Engine.Time + time, repeatRate));
    }

    public void CancelInvoke()
    {
        Engine.Invokes.RemoveAll(call => call.Owner == this);
    }
}

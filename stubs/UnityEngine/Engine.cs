// Stand-in for the Unity player: the running scene, the frame loop at a fixed step and the scene
// loads, driven by the host in example/. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const double Step = 0.02;
    public static string Scene { get; private set; }

    /// <summary>The host's builder of each scene, by name.</summary>
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

    internal static double Time;
    internal static readonly List<GameObject> Objects = new List<GameObject>();
    internal static readonly List<(MonoBehaviour Owner, string Method, double Due, float Rate)> Invokes = new List<(MonoBehaviour, string, double, float)>();

    /// <summary>The scene that LoadScene asked for, loaded before the next frame.</summary>
    public static string NextScene { get; internal set; }

    /// <summary>
    /// Replaces the running scene with the one that the host builds under that name.
    /// </summary>
    public static void Load(string name)
    {
        Objects.Clear();
        Invokes.Clear();
        NextScene = null;
        Scene = name;
        Scenes[name]();
    }

    /// <summary>
    /// The object joins the running scene; one that never joins is a prefab.
    /// </summary>
    public static void Add(GameObject gameObject)
    {
        Objects.Add(gameObject);
    }

    /// <summary>
    /// One frame, in Unity's order: the scene that the last frame asked for, Start for new objects,
    /// a physics step, Update, the Invokes that fall due, then the frame's Destroys.
    /// </summary>
    public static void Frame()
    {
        if (NextScene != null)
            Load(NextScene);
        Time += Step;
        foreach (var gameObject in Objects.Where(gameObject => !gameObject.started).ToList())
        {
            gameObject.started = true;
            Send(gameObject, "Start");
        }
        Physics2D.Simulate();
        foreach (var gameObject in Objects.ToList())
            Send(gameObject, "Update");
        for (var call = NextDue(); call.Owner != null; call = NextDue())
        {
            Invokes.Remove(call);
            if (call.Rate > 0)
                Invokes.Add((call.Owner, call.Method, call.Due + call.Rate, call.Rate));
            Call(call.Owner, call.Method);
        }
        Objects.RemoveAll(gameObject => gameObject.destroyed);
        Input.Pressed.Clear();
    }

    static (MonoBehaviour Owner, string Method, double Due, float Rate) NextDue()
    {
        return Invokes.Where(call => call.Due <= Time + 1e-6).OrderBy(call => call.Due).FirstOrDefault();
    }

    /// <summary>
    /// As in Unity, a message reaches each behaviour's method of that name, private ones too.
    /// </summary>
    internal static void Send(GameObject gameObject, string message, params object[] args)
    {
        foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            Call(behaviour, message, args);
    }

    static void Call(MonoBehaviour behaviour, string method, params object[] args)
    {
        behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}

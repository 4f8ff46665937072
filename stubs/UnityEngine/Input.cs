// Stand-in for Unity's keyboard input and application: the host in example/ holds and presses the
// keys, and hears Quit. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    Space,
    UpArrow,
    DownArrow,
    RightArrow,
    LeftArrow
}

public static class Input
{
    /// <summary>Keys held down, set by the host.</summary>
    public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

    /// <summary>Keys that go down in this frame, set by the host; the frame's end clears them.</summary>
    public static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();

    public static bool GetKey(KeyCode key)
    {
        return Held.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return Pressed.Contains(key);
    }
}

public static class Application
{
    public static event Action quitting;

    public static void Quit()
    {
        quitting?.Invoke();
    }
}

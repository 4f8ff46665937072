// Stand-in for Unity's vectors, rotations, bounds, Mathf and Random: only the members that src/
// calls. Not Unity's code.
using System;

namespace UnityEngine;

public record struct Vector2(float x, float y)
{
    public static Vector2 left => new Vector2(-1, 0);
    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);
    public static Vector2 down => new Vector2(0, -1);

    public static implicit operator Vector2(Vector3 vector) => new Vector2(vector.x, vector.y);
}

public record struct Vector3(float x, float y, float z);

public record struct Vector3Int(int x, int y, int z);

public struct BoundsInt
{
    public int xMin, xMax, yMin, yMax;
}

/// <summary>Holds the angles it is made from; nothing is turned.</summary>
public record struct Quaternion(Vector3 eulerAngles)
{
    public static Quaternion identity => default;

    public static Quaternion Euler(Vector3 euler)
    {
        return new Quaternion(euler);
    }
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max)
    {
        return Math.Clamp(value, min, max);
    }
}

public static class Random
{
    static readonly System.Random Generator = new System.Random();

    /// <summary>From min up to max, the maximum left out.</summary>
    public static int Range(int min, int max)
    {
        return Generator.Next(min, max);
    }
}

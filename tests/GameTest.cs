using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: every static field back to its first value, no
/// saved values and an empty log.
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo field, object value)[] statics = typeof(General).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsInitOnly && !f.IsLiteral)
        .Select(f => (f, f.GetValue(null)))
        .ToArray();

    protected GameTest()
    {
        foreach (var (field, value) in statics) field.SetValue(null, value);
        PlayerPrefs.DeleteAll();
        Engine.log.Clear();
    }

    protected static void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f) Engine.Frame(0.1f);
    }
}

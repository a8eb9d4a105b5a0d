using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: every static field back to its first value, no
/// saved values, an empty log and the example's main menu open, not yet started.
/// </summary>
public abstract class GameTest
{
    static readonly (FieldInfo field, object value)[] statics = typeof(General).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes())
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
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>Runs example commands, as a user types them.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static int Count(string logged) => Engine.log.Count(line => line == logged);
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Composes scene objects as a scene file would, and captures the console.</summary>
internal static class Scene
{
    public static GameObject Object(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Adds a component with its serialized fields set before Awake runs.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var active = go.activeSelf;
        go.SetActive(false);
        var c = go.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2) Host.SetField(c, (string)fields[i], fields[i + 1]);
        go.SetActive(active);
        return c;
    }

    public static T Add<T>(string name, params object[] fields) where T : Component
    {
        return Add<T>(Object(name), fields);
    }

    public static string Capture(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }
}

using UnityEngine;

/// <summary>Builds scene objects as a scene file would: serialized fields are set before Awake.</summary>
public static class Compose
{
    public static GameObject Object(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>Adds a component; fields come as name, value pairs.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var active = go.activeSelf;
        go.SetActive(false);
        var c = go.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2) Host.SetField(c, (string)fields[i], fields[i + 1]);
        go.SetActive(active);
        return c;
    }

    public static UILabel Label(string name, GameObject parent, string text)
    {
        var label = Add<UILabel>(Object(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A panel with its alpha tween, shown or hidden.</summary>
    public static TweenAlpha Panel(string name, GameObject parent, bool shown)
    {
        var go = Object(name, parent);
        Add<UIPanel>(go);
        var tween = Add<TweenAlpha>(go, "duration", 0.3f);
        tween.Sample(shown ? 1 : 0, true);
        return tween;
    }
}

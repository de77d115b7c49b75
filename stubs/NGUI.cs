// Stand-in for the NGUI toolkit: widgets, labels, sprites, panels, buttons, toggles, tables,
// grids, fonts and the alpha tween. Nothing is drawn: each keeps its state.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private int _depth;

    public float alpha
    {
        get { return _color.a; }
        set { _color.a = value; }
    }

    public Color color { get { return _color; } set { _color = value; } }
    public int depth { get { return _depth; } set { _depth = value; } }
}

public class UILabel : UIWidget
{
    [SerializeField] private string _text = string.Empty;

    public string text { get { return _text; } set { _text = value; } }
}

public class UISprite : UIWidget
{
    [SerializeField] private string _spriteName;

    public string spriteName { get { return _spriteName; } set { _spriteName = value; } }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] private float _alpha = 1;

    public float alpha { get { return _alpha; } set { _alpha = value; } }
}

public class UIButton : MonoBehaviour
{
    [SerializeField] private bool _isEnabled = true;

    public bool isEnabled { get { return _isEnabled; } set { _isEnabled = value; } }
}

/// <summary>A method named on a behaviour, as NGUI's inspector wires a callback.</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (var d in list.ToList())
            if (d.target != null) Host.Send(d.target.gameObject, d.methodName);
    }
}

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> _all = new List<UIToggle>();

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] private bool _value;

    void Awake() { _all.Add(this); }

    void OnDestroy() { _all.Remove(this); }

    public bool value
    {
        get { return _value; }
        set
        {
            if (_value == value) return;
            _value = value;
            if (value && group != 0)
                foreach (var other in _all.Where(t => t != this && t.group == group)) other.value = false;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UITable : MonoBehaviour
{
    [SerializeField] private float _cellHeight = 40;

    /// <summary>Stacks the active children top to bottom.</summary>
    public void Reposition()
    {
        var i = 0;
        foreach (var child in Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(c => c.gameObject.activeSelf))
            child.localPosition = new Vector3(0, -_cellHeight * i++, 0);
    }
}

public class UIGrid : MonoBehaviour
{
    [SerializeField] private float _cellWidth = 100;

    /// <summary>Lines the active children up left to right.</summary>
    public void Reposition()
    {
        var i = 0;
        foreach (var child in Enumerable.Range(0, transform.childCount).Select(transform.GetChild).Where(c => c.gameObject.activeSelf))
            child.localPosition = new Vector3(_cellWidth * i++, 0, 0);
    }
}

public class UIAtlas : MonoBehaviour
{
}

[Serializable]
public class BMFont
{
}

public class UIFont : MonoBehaviour
{
    public UIAtlas atlas { get; set; }
    public BMFont bmFont { get; set; }
    public UIFont replacement { get; set; }
}

/// <summary>Moves a factor from 0 (reverse end) to 1 (forward end) over delay + duration.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1;
    private float _factor, _wait;
    private int _direction;

    public void PlayForward() { Play(1); }

    public void PlayReverse() { Play(-1); }

    private void Play(int direction)
    {
        enabled = true;
        _direction = direction;
        _wait = delay;
    }

    public void Sample(float factor, bool isFinished)
    {
        _factor = factor;
        OnUpdate(factor);
        if (isFinished) _direction = 0;
    }

    void Update()
    {
        if (_direction == 0) return;
        if (_wait > 0)
        {
            _wait -= Time.deltaTime;
            return;
        }
        _factor = Mathf.Clamp01(duration > 0 ? _factor + _direction * Time.deltaTime / duration : _direction);
        OnUpdate(_factor);
        if (_factor == (_direction > 0 ? 1 : 0))
        {
            _direction = 0;
            enabled = false;
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
    protected override void OnUpdate(float factor)
    {
        var panel = GetComponent<UIPanel>();
        if (panel != null) panel.alpha = factor;
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = factor;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}

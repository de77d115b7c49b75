using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A hint of the tutorial in the scene: a pointer at what to press, or a dialog.
/// </summary>
public class TutoralObject : MonoBehaviour
{
    private static readonly List<TutoralObject> _objects = new List<TutoralObject>();

    [SerializeField]
    private bool _isDialog;

    void Awake()
    {
        _objects.Add(this);
    }

    void OnDestroy()
    {
        _objects.Remove(this);
    }

    public static void DestroyObjects(bool pointers, bool dialogs)
    {
        foreach (var hint in _objects.Where(o => o._isDialog ? dialogs : pointers).ToList())
        {
            Destroy(hint.gameObject);
        }
    }

    public static void StartTutorialFrom(int step)
    {
        GlobalTutorial.tutorialcount = step;
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Opens the map's windows: each opening adds a new copy of the window's prefab as a child of this
/// object, and a window is open until it is destroyed.
/// </summary>
public class InterfaceManager : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _windows;

    public bool InterfaceOpened
    {
        get { return transform.childCount > 0; }
    }

    public GameObject ShowInterface(string name)
    {
        return NGUITools.AddChild(gameObject, _windows.First(w => w.name == name));
    }

    public T ShowInterface<T>(bool closeOthers) where T : BaseInterface
    {
        if (closeOthers)
        {
            for (var i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
        var prefab = _windows.FirstOrDefault(w => w.GetComponent<T>() != null);
        return prefab == null ? null : NGUITools.AddChild(gameObject, prefab).GetComponent<T>();
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The map's windows are the children of this object; a window is open while it is active.
/// </summary>
public class InterfaceManager : MonoBehaviour
{
    public bool InterfaceOpened
    {
        get { return Windows().Any(w => w.activeSelf); }
    }

    public void ShowInterface(string name)
    {
        foreach (var window in Windows().Where(w => w.name == name))
        {
            window.SetActive(true);
        }
    }

    public T ShowInterface<T>(bool closeOthers) where T : BaseInterface
    {
        if (closeOthers)
        {
            foreach (var window in Windows())
            {
                window.SetActive(false);
            }
        }
        var found = Windows().Select(w => w.GetComponent<T>()).FirstOrDefault(w => w != null);
        if (found != null)
        {
            found.gameObject.SetActive(true);
        }
        return found;
    }

    private IEnumerable<GameObject> Windows()
    {
        return Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).gameObject).ToList();
    }
}

using UnityEngine;

/// <summary>
/// A window of the map; back closes it.
/// </summary>
public class BaseInterface : MonoBehaviour
{
    public virtual void OnButtonBackPush()
    {
        Destroy(gameObject);
    }
}

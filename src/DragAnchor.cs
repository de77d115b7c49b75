using System;
using UnityEngine;

/// <summary>
/// Where avatars are dropped; an avatar comes from the anchor it stands under.
/// </summary>
public class DragAnchor : MonoBehaviour
{
    public event Action<GameObject, DragAnchor, DragAnchor> OnDragIn;

    void OnDrop(GameObject go)
    {
        var avatar = go.GetComponentInChildren<UnitAvatar>();
        if (avatar != null && avatar.CanDrag && OnDragIn != null)
        {
            OnDragIn(go, go.GetComponentInParent<DragAnchor>(), this);
        }
    }
}

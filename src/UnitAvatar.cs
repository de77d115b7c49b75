using System;
using UnityEngine;

public class UnitAvatar : MonoBehaviour
{
    [SerializeField]
    private UISprite _portrait;

    [SerializeField]
    private UILabel _level;

    public UnitData Unit { get; private set; }

    public bool CanDrag { get; private set; }

    public event Action<GameObject> Click;

    public void SetDrag(bool canDrag)
    {
        CanDrag = canDrag;
    }

    public void Initialize(UnitData unit, bool showLevel)
    {
        Unit = unit;
        _portrait.spriteName = unit.UnitOriginalData.AvatarName;
        _level.text = showLevel ? unit.Level.ToString() : string.Empty;
    }

    void OnClick()
    {
        if (Click != null)
        {
            Click(gameObject);
        }
    }
}

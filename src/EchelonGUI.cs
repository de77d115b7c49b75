using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A squad's avatars, laid out an echelon to a row.
/// </summary>
public class EchelonGUI : MonoBehaviour
{
    [SerializeField]
    private float _spacing = 60;

    private readonly List<UnitAvatar> _avatars = new List<UnitAvatar>();

    public void AddUnit(UnitAvatar avatar)
    {
        avatar.transform.parent = transform;
        if (!_avatars.Contains(avatar))
        {
            _avatars.Add(avatar);
        }
    }

    /// <summary>
    /// Avatars moved to another panel leave this one; the rest close up.
    /// </summary>
    public void ShuffleUnits()
    {
        _avatars.RemoveAll(a => a == null || a.transform.parent != transform);
        for (var i = 0; i < _avatars.Count; i++)
        {
            _avatars[i].transform.localPosition = new Vector3(i % Constants.EchelonSize * _spacing, -(i / Constants.EchelonSize) * _spacing, 0);
        }
    }

    public void Clear()
    {
        foreach (var avatar in _avatars)
        {
            Destroy(avatar.gameObject);
        }
        _avatars.Clear();
    }

    public void Initialize()
    {
        ShuffleUnits();
    }
}

using UnityEngine;

/// <summary>
/// An effect shown on the unit that is hit.
/// </summary>
public class HitEffectHandler : MonoBehaviour
{
    [SerializeField]
    private UnitBindPoint _bindPoint;

    [SerializeField]
    private bool _bindToTransform;

    public UnitBindPoint BindPoint
    {
        get { return _bindPoint; }
    }

    public bool BindToTransform
    {
        get { return _bindToTransform; }
    }
}

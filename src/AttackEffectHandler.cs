using UnityEngine;

/// <summary>
/// An effect shown where the attacking unit strikes from.
/// </summary>
public class AttackEffectHandler : MonoBehaviour
{
    [SerializeField]
    private UnitAttackPoint _point;

    [SerializeField]
    private bool _bindToTransform;

    public UnitAttackPoint Point
    {
        get { return _point; }
    }

    public bool BindToTransform
    {
        get { return _bindToTransform; }
    }
}

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A unit's model: its animations and the points effects are bound to.
/// </summary>
public class UnitView : MonoBehaviour
{
    public UnitAnimationController AnimationController { get; private set; }
    public Transform EffectsPopupTransform { get; private set; }
    public Transform DamageRecieverTransform { get; private set; }

    /// <summary>
    /// Reads the model alone, outside a battle; a point the model lacks is the unit itself.
    /// </summary>
    public void ColdInitialize()
    {
        AnimationController = new UnitAnimationController(GetComponentInChildren<Animation>());
        EffectsPopupTransform = Descendants(transform).FirstOrDefault(t => t.name == "EffectsPopup") ?? transform;
        DamageRecieverTransform = Descendants(transform).FirstOrDefault(t => t.name == "DamageReciever") ?? transform;
    }

    public IEnumerable<Transform> ExtractAttackTransforms(UnitAttackPoint point)
    {
        return Descendants(transform).Where(t => t.name == point.ToString());
    }

    private static IEnumerable<Transform> Descendants(Transform parent)
    {
        for (var i = 0; i < parent.childCount; i++)
        {
            yield return parent.GetChild(i);
            foreach (var child in Descendants(parent.GetChild(i)))
            {
                yield return child;
            }
        }
    }
}

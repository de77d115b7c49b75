/*
 * Collects the first Animation found on or below each listed object into a local list when Start
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationFix : MonoBehaviour
{
    [SerializeField] private List<GameObject> _animations;

    private void Start()
    {
        var generatedAnimations = new List<Animation>();
        foreach (var unit in _animations)
        {
            generatedAnimations.Add(unit.GetComponentInChildren<Animation>());
        }
    }
}

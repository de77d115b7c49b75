using UnityEngine;

/// <summary>
/// Plays a unit's animations, one clip a UnitAnimationType, named after it.
/// </summary>
public class UnitAnimationController
{
    private readonly Animation _animation;

    public UnitAnimationController(Animation animation)
    {
        _animation = animation;
    }

    public bool HasAnimation(UnitAnimationType type)
    {
        return _animation != null && _animation.GetClip(type.ToString()) != null;
    }

    public void ForcePlayAnimation(UnitAnimationType type)
    {
        _animation.Play(type.ToString());
    }

    /// <summary>
    /// Seconds until the animation's action, marked by the clip's first event; without one, its end.
    /// </summary>
    public float ActionDelayForAnimation(UnitAnimationType type)
    {
        var clip = _animation.GetClip(type.ToString());
        return clip.events.Length > 0 ? clip.events[0].time : clip.length;
    }
}

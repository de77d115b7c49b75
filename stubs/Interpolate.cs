// Stand-in for the Interpolate easing helper: only the ease the game names.
public static class Interpolate
{
    public enum EaseType
    {
        EaseInOutCubic
    }

    /// <summary>Eases t in [0, 1] to [0, 1].</summary>
    public static float Ease01(EaseType type, float t)
    {
        return t < 0.5f ? 4 * t * t * t : 1 - (float)System.Math.Pow(-2 * t + 2, 3) / 2;
    }
}

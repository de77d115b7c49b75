/*
 * A vector helper and a plain two-value holder.
 */
using UnityEngine;

public static class Utilities
{
    /// <summary>
    /// Factor is not clamped: factor 2 from (0,0,0) to (1,0,0) gives (2,0,0).
    /// </summary>
    public static Vector3 LerpLimitless(Vector3 from, Vector3 to, float factor)
    {
        return from + (to - from) * factor;
    } 
}
public class Container<T,Y> {
    public T FirstValue { get; set; }

    public Y SecondValue { get; set; }

}

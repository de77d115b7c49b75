// Stand-in for 2D Toolkit's UI time: the engine's frame time.
public static class tk2dUITime
{
    public static float deltaTime { get { return UnityEngine.Time.deltaTime; } }
}

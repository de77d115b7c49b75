/// <summary>
/// Stored as an int; an image not yet unlocked reads as 0.
/// </summary>
public enum ImageStatus {
    Locked = 0,
    New = 1
}

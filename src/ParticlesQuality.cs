/// <summary>
/// A type for particle quality settings, with no named values.
/// </summary>
public enum ParticlesQuality {
}

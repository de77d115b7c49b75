/// <summary>
/// Kinds of extra bonus; Defence is the only one listed.
/// </summary>
public enum OtherBonusType {
    Defence
}

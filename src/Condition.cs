/// <summary>
/// A spawn table condition; ParseCondition returns a new one.
/// </summary>
public class Condition {
}

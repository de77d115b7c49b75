/// <summary>
/// Post effect of an ability, named and paired with a chance.
/// </summary>
public class BasePostEffect {
    public string systemName;
    public float chance;
}

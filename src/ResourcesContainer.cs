public class ResourcesContainer {
    public float Food;
    public float Money;

    public bool IsEmpty() {
        return Food == 0 && Money == 0;
    }
}

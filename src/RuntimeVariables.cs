public static class RuntimeVariables {
    public static int RandomInteger(int min, int max) {
        return UnityEngine.Random.Range(min, max);
    }

    public static float RandomDecimal(float min, float max) {
        return UnityEngine.Random.Range(min, max);
    }
}

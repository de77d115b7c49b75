public static class TutoralObjectState
{
    public static bool setspecialcoll;
}

// Stand-in for NGUI's NGUITools helper class (only RandomRange is used).
public static class NGUITools
{
    // Random integer from min to max, both included.
    public static int RandomRange(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}

/// <summary>
/// n distinct random values from 0..total-1 (or 1..total); the shuffle itself is in PassThreeData.
/// </summary>
public static class RandomSequence
{
    public static int[] GetRandomSequence(int total, int n, bool startZero = true)
    {
        return PassThreeData.GetRandomSequence(total, n, startZero);
    }
}

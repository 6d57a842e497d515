/// <summary>
/// Maps value linearly from from1..to1 onto from2..to2, so 5 in 0..10 becomes 50 in 0..100.
/// </summary>
public static class FloatRemap
{
	public static float Remap(this float value, float from1, float to1, float from2, float to2)
	{
		return from2 + (value - from1) / (to1 - from1) * (to2 - from2);
	}
}

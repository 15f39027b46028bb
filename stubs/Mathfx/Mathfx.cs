// Stand-in for Mathfx, the community interpolation helpers that Unity projects drop into their scripts:
// Hermite eases in and out between two values.
using UnityEngine;

public static class Mathfx
{
	public static float Hermite(float start, float end, float value)
	{
		return Mathf.Lerp(start, end, value * value * (3f - 2f * value));
	}
}

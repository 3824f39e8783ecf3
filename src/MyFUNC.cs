using UnityEngine;

/// <summary>
/// Angle helpers for bullets, in degrees on the x-y plane.
/// </summary>
public static class MyFUNC {

	public static float getAngle(float x1, float y1, float x2, float y2)
	{
		return Mathf.Atan2(y2 - y1, x2 - x1) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// 1 to turn the start angle up toward the end angle, -1 to turn it down, 0 when they are
	/// within range degrees of each other.
	/// </summary>
	public static int getStartAngelToEndAngleType(float start, float end, int range)
	{
		float d = Mathf.Repeat(end - start + 180, 360) - 180;
		if (Mathf.Abs(d) <= range) {
			return 0;
		}
		return d > 0 ? 1 : -1;
	}

	public static float getX_(float angle, float speed)
	{
		return Mathf.Cos(angle * Mathf.Deg2Rad) * speed;
	}

	public static float getY_(float angle, float speed)
	{
		return Mathf.Sin(angle * Mathf.Deg2Rad) * speed;
	}
}

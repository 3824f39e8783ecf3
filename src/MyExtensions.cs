/*
 * Returns a component's transform as a RectTransform, or null otherwise.
 */
using UnityEngine;

public static class MyExtensions {

	public static RectTransform rectTransform(this Component c)
	{
		return c.transform as RectTransform;
	}
}

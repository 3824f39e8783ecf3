using UnityEngine;

public class MyTools {

	/// <summary>
	/// True when point lies inside the box of the given size centred on center (as the
	/// gizmo draws it).
	/// </summary>
	public static bool collisions(Vector3 center, Vector3 box, Vector3 point)
	{
		return Mathf.Abs(point.x - center.x) <= box.x / 2
			&& Mathf.Abs(point.y - center.y) <= box.y / 2
			&& Mathf.Abs(point.z - center.z) <= box.z / 2;
	}

	/// <summary>
	/// The text resource of that name, or an empty string when there is none.
	/// </summary>
	public static string loadTxt(string name)
	{
		TextAsset txt = Resources.Load(name, typeof(TextAsset)) as TextAsset;
		return txt == null ? string.Empty : txt.text;
	}
}

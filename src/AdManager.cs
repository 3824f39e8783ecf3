using UnityEngine;

/// <summary>
/// Holds the lobby's ad picture once MyHttp has fetched it; null while there is none.
/// </summary>
public class AdManager : MonoBehaviour {

	public static AdManager Instance;
	public Sprite image;

	void Awake()
	{
		Instance = this;
	}

	public Sprite getImage()
	{
		return image;
	}
}

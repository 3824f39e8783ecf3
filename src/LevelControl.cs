/*
 * Holds the level's pause flag. On Start it registers the static instance and loads the GameHUD
 * scene additively on top of the level.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {

	private static LevelControl _instance;
	public static LevelControl _Instance
	{
		get
		{
			return _instance;
		}
		private set
		{
			
		}
	}
	public bool isPause;
	void Start () {
		_instance = this;
		LoadLevel.loadLevelAdd (LoadLevel.SceneName.GameHUD.ToString());
	}
	
	void Update () {
	}

}

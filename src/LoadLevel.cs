using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loading. loadLevel goes through the loading scene, which loads sceneName with a progress
/// bar; loadNewLevel loads at once; loadLevelAdd loads on top of the scene that is there.
/// </summary>
public class LoadLevel {

	public enum SceneName {
		StartHUD,
		LobbyHUD,
		MapHUD,
		GameHUD,
		LoadingHUD,
	}

	public static string sceneName;

	public static void loadLevel(string name)
	{
		sceneName = name;
		SceneManager.LoadScene(SceneName.LoadingHUD.ToString());
	}

	public static void loadNewLevel(string name)
	{
		sceneName = name;
		SceneManager.LoadScene(name);
	}

	public static void loadLevelAdd(string name)
	{
		SceneManager.LoadScene(name, LoadSceneMode.Additive);
	}
}

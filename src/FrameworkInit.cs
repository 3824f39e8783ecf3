/*
 * Bootstraps the game. Awake registers Instance and keeps this object across scene loads. On
 * Android it turns off logging and screen sleep. It then loads the configured start scene and
 * picks the download folder by platform. Start caps the frame rate at 45.
 */
using UnityEngine;

public class FrameworkInit : MonoBehaviour {
	public bool isOpenAllLevel;
	public static FrameworkInit Instance;
	public static float gravity = 45f;
	public static float dTime = 0.022f;
	public bool isNet = true;
	public bool isNetLog = true;
	public bool isSvnSave = true;
	public bool isShowGuide = true;
	public LoadLevel.SceneName startScene;
	public static string downPath;
	// Use this for initialization
	void Awake () {
		Instance = this;
		if (Application.platform == RuntimePlatform.Android) {
			Debug.logger.logEnabled = false;		
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {

		}
		DontDestroyOnLoad (gameObject);
		init ();
	}
	public void Start()
	{
		Application.targetFrameRate = 45;
	}
	private void init()
	{
		LoadLevel.loadNewLevel (startScene.ToString());
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			// In the editor, Application.dataPath is the project's Assets folder, so downloads
			// land under Resources/DownLoad inside the project.
			downPath = Application.dataPath +"/Resources/DownLoad/";
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			downPath = Application.persistentDataPath +"/";
		}
	}
}

using UnityEngine;

/// <summary>
/// Background music on its own source and sounds through SoundRes, as GameData.yinyue and
/// GameData.yinxiao allow. Clips are loaded from Resources "Sound/name".
/// </summary>
public class Music : MonoBehaviour {

	private static Music _instance;
	public static string musicID = "bg_menu";
	public AudioSource musicSource;
	public SoundRes soundRes;

	public static Music Instance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		if (musicSource == null) {
			musicSource = gameObject.AddComponent<AudioSource>();
		}
		if (soundRes == null) {
			soundRes = gameObject.AddComponent<SoundRes>();
		}
	}

	public void playMusic(string name)
	{
		musicID = name;
		if (GameData.yinyue != 1) {
			return;
		}
		musicSource.clip = Resources.Load<AudioClip>("Sound/" + name);
		musicSource.loop = true;
		musicSource.Play();
	}

	public void PauseMusic()
	{
		musicSource.Pause();
	}

	public void playSound(string name)
	{
		if (GameData.yinxiao != 1) {
			return;
		}
		soundRes.playSound(Resources.Load<AudioClip>("Sound/" + name), 1f);
	}
}

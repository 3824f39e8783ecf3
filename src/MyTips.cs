using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short messages: a tip that hides itself after a moment, the achievement banner, and the
/// reward hint shown under a chest until closeDownTips.
/// </summary>
public class MyTips : MonoBehaviour {

	public static MyTips Instance;
	public GameObject tips;
	public Text tipsText;
	public GameObject chengjiuTips;
	public Text chengjiuText;
	public GameObject downTips;
	public Text downText;
	public float showTime = 1.5f;

	void Awake()
	{
		Instance = this;
	}

	public void openTips(string str)
	{
		tipsText.text = str;
		tips.SetActive(true);
		CancelInvoke("closeTips");
		Invoke("closeTips", showTime);
	}

	public void openTips(Transform parent, string str)
	{
		openTips(str);
	}

	void closeTips()
	{
		tips.SetActive(false);
	}

	public void openChengjiuTips(string name)
	{
		chengjiuText.text = name;
		chengjiuTips.SetActive(true);
		CancelInvoke("closeChengjiuTips");
		Invoke("closeChengjiuTips", showTime * 2);
	}

	void closeChengjiuTips()
	{
		chengjiuTips.SetActive(false);
	}

	public void openDownTips(Transform parent, string str, int x, int y)
	{
		downText.text = str;
		downTips.transform.position = parent.position + new Vector3(x, y, 0);
		downTips.SetActive(true);
	}

	public void closeDownTips()
	{
		downTips.SetActive(false);
	}
}

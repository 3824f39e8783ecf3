/*
 * Runs the level-win screen. openWin either hands off to a gold-grab or lottery panel, when that
 * panel's switch is on and the panel is closed, or handles the win itself. Handling it means
 * pausing the level, scoring the objectives through getStar, updating level stars, achievements,
 * tasks and guide progress, saving, and starting the star and reward coroutines. showInfo sets up
 * a coin count that Update raises each frame. chongxinkaishi restarts the same level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class winScript : MonoBehaviour {
	public static winScript Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new winScript();
			}
			return _instance;
		}
	}
	private static winScript _instance;

	public GameObject winPanel;
	public GameObject[] star;
	public GameObject info;
	public Sprite[] xx;
	public Sprite[] jiangliSprite;
	public Text winGold;

	public Image[] renwuXX;
	public Text[] renwuInfo;
	public Image[] jiangliImage;
	public Text[] renwuJiangliNum;
	public bool win;
	int winStar = 0;
	bool goldAdd = false;
	int addGoldNum;
	int rewardGold;
	int shownGold;

	public void Awake()
	{
		_instance = this;
	}

	void Start () 
	{
		info.SetActive(false);
		winGold.text = 0+"";
	}

	/// <summary>
	/// Counts the coin display up by addGoldNum per frame and stops exactly on rewardGold, so the last
	/// step never overshoots.
	/// </summary>
	void Update () 
	{
		if(info.activeSelf)
		{
			if(goldAdd)
			{
				shownGold = shownGold+addGoldNum;
				if(shownGold>=rewardGold)
				{
					shownGold = rewardGold;
					goldAdd = false;
				}
				winGold.text = shownGold+"";
			}
		}
	}


	public void openWin()
	{
		LevelControl._Instance.isPause = true;
		win = true;
		// When either panel is opened, the win result is not processed on this call; stars,
		// rewards and saving happen only in the else branch.
		if(GameData.kaiguan_qiangjinbi_20==1&&!qiangjinbiScript.Instance.open)
		{
			qiangjinbiScript.Instance.openGold();
		}
		else if(GameData.kaiguan_11 == 1&&!choujiangScript.Instance.open)
		{
			choujiangScript.Instance.openChoujiang();
		}
		else
		{
			getStar ();
			Debug.Log ("winStar==========="+winStar);
			// getStar counts one star per met objective slot, but showStar reveals at most three
			// star images, so the count is capped at 3.
			if(winStar>3)winStar=3;
			winPanel.SetActive (true);
			GameHUDControl.Instance.setMubiao (0,0);
			GameHUDControl.Instance.setMubiao (3,0);
			GameHUDControl.Instance.setMubiao (6,0);
			Music.Instance().PauseMusic();
			Music.Instance().playSound("UI_gamewin");
			// Level, achievement and task progress is recorded only when guide progress is above
			// 100; wins at 100 or below are not counted.
			if (GameData.guideProgress > 100) 
			{
				GameData.Instance.setChengjiu(7,GameData.guanID+1);
				if (GameData.guanID < GameBean.levelBean.Count - 1) 
				{
					// Stored level stars are earned stars plus one, so any value of at least 1
					// marks a reached level. Winning with 2 stars raises the record to 3 if it was
					// lower, and the next level is lifted to at least 1. Both updates run only
					// when a next level exists.
					if (GameBean.levelBean [GameData.guanID].star < winStar + 1) 
					{
						GameBean.levelBean [GameData.guanID].star = winStar + 1;
					}
					if (GameBean.levelBean [GameData.guanID + 1].star < 1) 
					{
						GameBean.levelBean [GameData.guanID + 1].star = 1;
					}
				}
				GameData.Instance.setRenwu (3, 1);
			}
			if (FrameworkInit.Instance.isShowGuide) {
				// On level 0 with guide progress at 3 or below, ownership of every hero is cleared
				// and then given back to hero 0 alone.
				if (GameData.guanID == 0 && GameData.guideProgress <= 3) {
					for (int i = 0; i < GameBean.heroBean.Count; i++) {
						GameBean.heroBean [i].yongyou = 0;
					}
					GameBean.heroBean [0].yongyou = 1;
				}
				// Winning level index 3 at guide progress 220 moves guide progress straight to
				// 1000.
				if (GameData.guanID == 3 && GameData.guideProgress == 220) {
					GameData.guideProgress = 1000;
				}
			}
			SaveData.save();
			// StartCoroutine runs each coroutine up to its first wait at once, so showInfo's guide
			// step happens within this call, after the save above.
			StartCoroutine(showStar(winStar));
			StartCoroutine(showInfo());
			TalkingDataControl.onCompleted(GameData.guanID + "");
		}
	}

	public void closeWin()
	{
		winPanel.SetActive (false);
	}

	/// <summary>
	/// Reveals up to max stars: the first after 1 s, the rest 0.2 s apart. The starIndex field
	/// holds the next slot to show. With max 2, the third block is skipped.
	/// </summary>
	private IEnumerator showStar(int max)
	{
		yield return new WaitForSeconds (1f);
		if (starIndex < max) 
		{
			Music.Instance().playSound("UI_starhit");
			star [starIndex].SetActive (true);
			starIndex++;
			yield return new WaitForSeconds (0.2f);
		}
		if (starIndex < max) 
		{
			Music.Instance().playSound("UI_starhit");
			star [starIndex].SetActive (true);
			starIndex++;
			yield return new WaitForSeconds (0.2f);
		}
		if (starIndex < max) 
		{
			Music.Instance().playSound("UI_starhit");
			star [starIndex].SetActive (true);
		}

	}

	int starIndex = 0;
	public GameObject chongxinkaishiButton;
	public GameObject jixuyouxiButton;
	/// <summary>
	/// On level 0 below guide progress 4, the restart button is hidden and the continue button
	/// moves to (0,-159). Guide progress becomes 100, so openWin's check for more than 100 still
	/// fails.
	/// </summary>
	private IEnumerator showInfo()
	{
		if(GameData.guanID==0&&GameData.guideProgress<4)
		{
			chongxinkaishiButton.SetActive(false);
			jixuyouxiButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2(0,-159);
			GameData.guideProgress = 100;
		}
		yield return new WaitForSeconds (1f);
		info.SetActive (true);
		goldAdd = true;
		// The reward is a tenth of the score, counted up in steps of a twentieth, with a minimum
		// step of 1. Score 4500 gives 450 at 22 per frame, so Update reaches 462 on the 21st frame
		// and clamps to 450.
		rewardGold = gameUiScript.Instance.count / 10;
		shownGold = 0;
		addGoldNum = rewardGold / 20;
		if(addGoldNum<1)addGoldNum=1;
		Gold.Instance.setGold (rewardGold);
		SaveData.save ();
	}

	/// <summary>
	/// Walks the level's objective slots in order; slot i drives renwuXX[i], renwuInfo[i],
	/// jiangliImage[i] and renwuJiangliNum[i]. A Mubiaonum of -1 or less hides the slot. Each met
	/// objective shows the xx[1] sprite, grants Jianglinum as gold when Jianglitype is 0 and as
	/// diamonds otherwise, and adds one star.
	/// </summary>
	void getStar()
	{
		// Rewards are granted here, when the win panel opens.
		winStar = 0;
		for (int i = 0; i < GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaotype.Length; i++) 
		{
			if (GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i] > -1) {
				renwuXX [i].gameObject.SetActive (true);
				jiangliImage [i].sprite = jiangliSprite [GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i]];
				renwuJiangliNum [i].text = GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i] + "";
				switch (GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaotype [i]) {
				// Type 0 has no condition: reaching the win screen meets it.
				case 0:
					renwuInfo [i].text = "通过本关";
					renwuXX [i].sprite = xx [1];
					if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0)
						Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
					else
						Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
					winStar++;
					break;
				case 1:
					renwuInfo [i].text = "击杀怪物数量" + GameHUDControl.Instance.jishaNum + "/" + GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i] + "个";
					if (GameHUDControl.Instance.jishaNum >= GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i]) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 2:
					renwuInfo [i].text = "得分达到" + gameUiScript.Instance.count + "/" + GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i] + "以上";
					if (gameUiScript.Instance.count >= GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i]) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 3:
					renwuInfo [i].text = "不被陷阱伤害";
					// This objective is met only while the trap-damage counter is still 0; type 6
					// uses the same rule for deaths.
					if (GameHUDControl.Instance.xianjingshanghai < 1) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 4:
					renwuInfo [i].text = "探索秘密区域" + GameHUDControl.Instance.mimiquyu + "/" + GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i];
					if (GameHUDControl.Instance.mimiquyu >= GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i]) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 5:
					renwuInfo [i].text = "限时"+ GameHUDControl.Instance.timeNum +"/"+GameData.Instance.levelObj.dataArray [GameData.guanID].Time + "秒内通关";
					// Type 5 compares elapsed time against the level's Time field, not Mubiaonum.
					// A time equal to the limit still counts as met.
					if (GameHUDControl.Instance.timeNum <= GameData.Instance.levelObj.dataArray [GameData.guanID].Time) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 6:
					renwuInfo [i].text = "没有主角阵亡";
					if (GameHUDControl.Instance.siwangNum < 1) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				case 7:
					renwuInfo [i].text = "收集棒棒糖" + GameHUDControl.Instance.bangbangtangNum + "/" + GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i] + "个";
					if (GameHUDControl.Instance.bangbangtangNum >= GameData.Instance.levelObj.dataArray [GameData.guanID].Mubiaonum [i]) {
						renwuXX [i].sprite = xx [1];
						if (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglitype [i] == 0) {
							Gold.Instance.setGold (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						} else {
							Diamond.Instance.setDiamond (GameData.Instance.levelObj.dataArray [GameData.guanID].Jianglinum [i]);
						}
						winStar++;
					}
					break;
				// Unknown types leave the slot visible without changing its text or sprite.
				default:
					break;
				}
			} else {
				renwuXX [i].gameObject.SetActive (false);
			}
		}
	}


	/// <summary>
	/// Resets the run settings, sets the map to the current level and reloads its scene; for
	/// example, guanID 2 loads Level_0_2.
	/// </summary>
	public void chongxinkaishi()
	{
		GameRunSetting.reset();
		GameRunSetting.setMapID(GameData.guanID);
		LoadLevel.loadLevel("Level_0_" +GameData.guanID);
	}

}

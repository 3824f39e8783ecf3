/*
 * Runs the map screen. init slides the top and bottom panels in, totals stars from
 * GameBean.levelBean, and shows progress toward three fixed star thresholds whose rewards are
 * claimed through lingquDown. Claim flags live in GameData.mapJiangli, so init and lingquDown both
 * redraw yilingqu and nextStar from that array. startGame sets next and defers the level load by
 * 1.2 seconds to startGame1. While next is set, startGame, back and backUp all return early, so
 * the scene cannot be left twice.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MapHUDControl : MonoBehaviour {
	private static MapHUDControl _instance;
	/// <summary>
	/// Awake stores the scene's component here; the getter's fallback only runs if Instance is read
	/// before any Awake.
	/// </summary>
	public static MapHUDControl Instance	  {
		get		  {
			if (_instance == null)	  
				_instance = new MapHUDControl();
			return _instance;
		}
	}

	/// <summary>
	/// Cumulative star thresholds for rewards 0, 1 and 2; index 2 is also the full mark of the
	/// progress bar.
	/// </summary>
	private int[] starMubiao = new int[3]{36, 72, 108};

	public Transform parent;

	private System.Random rand;

	public GameObject topPanel;
	public GameObject buttomPanel;
	
	public Text yihuodeStar;
	public Text nextStar;
	public GameObject[] yilingqu;
	public Image jindutiao;

	private int starNum;
	/// <summary>
	/// Set once startGame commits to a level and never cleared here, so it blocks later startGame,
	/// back and backUp calls.
	/// </summary>
	private bool next;

	public void Awake () {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		init();
	}

	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				back();
			}
		}
	}

	private void init () {
		// musicOpen is shared with StartHUDControl; startGame clears it, so the menu track starts
		// again the next time this scene runs init.
		if (!StartHUDControl.musicOpen) {
			StartHUDControl.musicOpen = true;
			Music.Instance().playMusic("bg_menu");
		}

		rand = new System.Random();

		// Panels are parked off-screen first so the 0.3 s OutQuart tweens below slide them into
		// place.
		topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 70);
		buttomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);

		topPanel.GetComponent<RectTransform>().DOAnchorPosY(-42, 0.3f).SetEase(Ease.OutQuart);
		buttomPanel.GetComponent<RectTransform>().DOAnchorPosY(0, 0.3f).SetEase(Ease.OutQuart);

		starNum = 0;
		// Each level adds star - 1, so a value of 1 adds nothing; stars 3, 1 and 2 total 2 + 0 + 1
		// = 3.
		for (int i = 0; i < GameBean.levelBean.Count; i ++) {
			if (GameBean.levelBean[i].star > 1) {
				starNum += GameBean.levelBean[i].star - 1;
			}
		}
		yihuodeStar.text = string.Empty + starNum;

		for (int i = 0; i < yilingqu.Length; i ++) {
			if (GameData.mapJiangli[i] > 0) {
				yilingqu[i].SetActive(true);
			}
			else {
				yilingqu[i].SetActive(false);
			}
		}
		// Shows the stars still needed for the first unclaimed reward, e.g. 36 - 20 = 16 at 20
		// stars; with every reward claimed no index matches and the text keeps its old value.
		for (int i = 0; i < yilingqu.Length; i ++) {
			if (GameData.mapJiangli[i] == 0) {
				nextStar.text = (starMubiao[i] - starNum) + string.Empty;
				break;
			}
		}

		// Progress is measured against the last threshold, so 54 stars gives 54 / 108 = 0.5.
		jindutiao.fillAmount = starNum * 1.0f / starMubiao[2];
	}

	public void openShop (int id) {
		Music.Instance().playSound("UI_click");
		// Ids 0 and 1 go to Shop, 2 opens the tili dialog; any other id only plays the click.
		switch (id) {
		case 0:
			Shop.Instance.openShop(0);
			break;
		case 1:
			Shop.Instance.openShop(1);
			break;
		case 2:
			GameData.openTili();
			break;
		}
	}

	public void lingquDown (int id) {
		// Claims only when the reward is unclaimed and starNum has reached its threshold;
		// otherwise the press just shows a tooltip listing its contents, which lingquUp closes.
		if (GameData.mapJiangli[id] == 0 && starNum >= starMubiao[id]) {
			Music.Instance().playSound("UI_openbox");
			// Jianglitype and Jianglinum are parallel arrays: type 0 adds gold, 1 diamonds, 3 and
			// 4 add to itemNum[1] and itemNum[0]; other types are skipped.
			for (int i = 0; i < GameData.Instance.mapStarObj.dataArray[id].Jianglitype.Length; i ++) {
				switch (GameData.Instance.mapStarObj.dataArray[id].Jianglitype[i]) {
				case 0:
					Gold.Instance.setGold(GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i]);
					break;
				case 1:
					Diamond.Instance.setDiamond(GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i]);
					break;
				case 3:
					GameData.itemNum[1] += GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i];
					break;
				case 4:
					GameData.itemNum[0] += GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i];
					break;
				}
			}
			// Marked claimed before the redraw so the loops below show the new badge and move
			// nextStar to the next threshold; SaveData.save then persists the flag.
			GameData.mapJiangli[id] = 1;
			for (int i = 0; i < yilingqu.Length; i ++) {
				if (GameData.mapJiangli[i] > 0) {
					yilingqu[i].SetActive(true);
				}
				else {
					yilingqu[i].SetActive(false);
				}
			}
			for (int i = 0; i < yilingqu.Length; i ++) {
				if (GameData.mapJiangli[i] == 0) {
					nextStar.text = (starMubiao[i] - starNum) + string.Empty;
					break;
				}
			}
			MyTips.Instance.openTips("奖励领取成功");

			SaveData.save();
		}
		else {
			string temp = string.Empty;
			for (int i = 0; i < GameData.Instance.mapStarObj.dataArray[id].Jianglitype.Length; i ++) {
				switch (GameData.Instance.mapStarObj.dataArray[id].Jianglitype[i]) {
				case 0:
					temp += "金币+" + GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i] + "\n";
					break;
				case 1:
					temp += "钻石+" + GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i] + "\n";
					break;
				case 3:
					temp += "超级护盾+" + GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i] + "\n";
					break;
				case 4:
					temp += "生命守护+" + GameData.Instance.mapStarObj.dataArray[id].Jianglinum[i] + "\n";
					break;
				}
			}
			// The tooltip is anchored to the badge's parent with offsets -10 and 80, one line per
			// reward entry.
			MyTips.Instance.openDownTips(yilingqu[id].transform.parent, temp, -10, 80);
		}
	}

	public void lingquUp () {
		MyTips.Instance.closeDownTips();
	}

	public void startGame () {
		if (next) {
			return;
		}

		Music.Instance().playSound("UI_click");
		// Without tili the tili dialog opens instead. Otherwise the effect shows at once, and
		// startGame1 runs by name through Invoke after 1.2 s, so renaming it breaks the call.
		if (GameData.tili > 0) {
			StartHUDControl.musicOpen = false;

			next = true;
			LevelScript.Instance.tilitexiao.SetActive(true);
			Invoke("startGame1", 1.2f);
		}
		else {
			GameData.openTili();
		}
	}

	private void startGame1 () {
		// Tili is only deducted here, after the delay.
		Tili.Instance.setTili(-1);
		GameData.Instance.setChengjiu(3, 1);

        // Any progress below 3 is reset to 0, so an unfinished guide restarts at Level_0_00
        // whenever FrameworkInit shows guides.
        if (GameData.guideProgress < 3)
        {
            GameData.guideProgress = 0;
        }

        if (FrameworkInit.Instance.isShowGuide && GameData.guideProgress == 0)
        {
            LoadLevel.loadLevel("Level_0_00");
        }
        else
        {
            // The scene name is built from guanID, e.g. guanID 5 loads Level_0_5; analytics are
            // reported only on this branch.
            LoadLevel.loadLevel("Level_0_" + GameData.guanID);

            TalkingDataControl.onBegin(GameData.guanID + "");
            TalkingDataControl.OnPlayerUse(GameData.heroID);
        }
       


		// guanID / 11 picks the track: 0 to 10 the first, 11 to 21 the second, and so on; 44 and
		// above starts no new track here.
		switch (GameData.guanID / 11) {
		case 0:
			Music.Instance().playMusic("bg_caoyuan");
			break;
		case 1:
			Music.Instance().playMusic("bg_shamo");
			break;
		case 2:
			Music.Instance().playMusic("bg_bingshan");
			break;
		case 3:
			Music.Instance().playMusic("bg_yulin");
			break;
		}

		SaveData.save();
	}

	/// <summary>
	/// Also reached from Update on Android Escape; backUp differs only in its sound.
	/// </summary>
	public void back () {
		if (next) {
			return;
		}

		Music.Instance().playSound("UI_back");

		LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
	}

	public void backUp () {
		if (next) {
			return;
		}

		Music.Instance().playSound("UI_click");

		LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
	}
}

/*
 * Runs the lobby's main frame. init parks four side panels off-screen and refreshes red dots, then
 * comeMoveUI slides them in and calls showPanel when the right panel arrives. showPanel picks one
 * follow-up in order: the hero-upgrade guide, the notice board, or a random gift pack plus at most
 * one ad image. outMoveUI slides the panels out and loads another scene. setHongdian rebuilds
 * every red dot from task, achievement and hero data, and other screens call it after state
 * changes.
 */
using UnityEngine;
using DG.Tweening;

public class zhujiemian : MonoBehaviour {
	private static zhujiemian _instance;
	public static zhujiemian Instance	  {
		get		  {
			if (_instance == null)	  
				_instance = new zhujiemian();
			return _instance;
		}
	}

	public		GameObject		tobPanel;
	public		GameObject		bottomPanel;
	public		GameObject		leftPanel;
	public		GameObject		rightPanel;

	public		GameObject		hongdian;
	public		GameObject[]	heroHongdian;

	public		Transform		guide_shengji;

	public		Transform		guide_zhu2;

	/// <summary>
	/// Static, so the count survives scene reloads and caps ads at one per run.
	/// </summary>
	private static int guanggaoNum;

	/// <summary>
	/// Holds the last roll of openLibao for other classes to read.
	/// </summary>
	public		static		int			libaoID;

	public void Awake () {
		_instance = this;
	}

	/// <summary>
	/// Used only by aaaa.
	/// </summary>
	private int type;

	// Use this for initialization
	void Start () {
		init();
	}

	// Update is called once per frame
	void Update () {

	}

	public void init () {
		// These are the positions outMoveUI tweens to; comeMoveUI moves to the negated values.
		tobPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 42);
		bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -68);
		leftPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
		rightPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(427, 0);

		Gold.Instance.setGold(0);
		Diamond.Instance.setDiamond(0);
		
		setHongdian();
	}

	private void showPanel () {
		LoadUIHero.Instance.LoadHeroMoxing();

        //新手引导 英雄升级
        if (GameData.guideProgress == 100)
        {
            GameData.guideProgress = 101;
            ScenarioDele MyScenarioDele = delegate
            {
                ScenarioManager._Instance.ShowClickScenario(guide_shengji, null);
            };
            ScenarioManager._Instance.ShowDialogScenario(5, MyScenarioDele);
        }
        else if (Libao.gonggaoNum > 0 && GameData.noitce.Count > 0) {
			Libao.Instance.gonggaoText.text = string.Empty;
            // Notices are joined one per line, each followed by a newline.
            for (int i = 0; i < GameData.noitce.Count; i++)
            {
                Libao.Instance.gonggaoText.text += GameData.noitce[i] + "\n";
            }

            Libao.Instance.openGonggao();
		}
		else {
			openLibao();

			if (GameData.kaiguan_guanggao == 1) {
				if (AdManager.Instance.getImage() != null && guanggaoNum < 1) {
					LobbyHUDControl.Instance.openGuanggao(AdManager.Instance.getImage());
					guanggaoNum ++;
				}
			}
		}
	}

	public void openLibao () {
		if (GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1) {
			// Uses LobbyHUDControl's shared Random. Rolls 0 to 2 (3 in 5) open pack 9 or 10; rolls
			// 3 and 4 pick hero 1 to 4 and open pack 2 to 5 if that hero is unowned, else pack 6.
			libaoID = LobbyHUDControl.Instance.rand.Next(0, 5);
			switch (libaoID) {
			case 0:
			case 1:
			case 2:
				Libao.Instance.openLibao(LobbyHUDControl.Instance.rand.Next(0, 2) + 9);
				break;
			case 3:
			case 4:
				// Next(0, 4) yields 0 to 3, one for each hero pack.
				int rand = LobbyHUDControl.Instance.rand.Next(0, 4);
				switch (rand) {
				case 0:
					if (GameBean.heroBean[1].yongyou == 0) {
						Libao.Instance.openLibao(2);
					}
					else {
						Libao.Instance.openLibao(6);
					}
					break;
				case 1:
					if (GameBean.heroBean[2].yongyou == 0) {
						Libao.Instance.openLibao(3);
					}
					else {
						Libao.Instance.openLibao(6);
					}
					break;
				case 2:
					if (GameBean.heroBean[3].yongyou == 0) {
						Libao.Instance.openLibao(4);
					}
					else {
						Libao.Instance.openLibao(6);
					}
					break;
				case 3:
					if (GameBean.heroBean[4].yongyou == 0) {
						Libao.Instance.openLibao(5);
					}
					else {
						Libao.Instance.openLibao(6);
					}
					break;
				case 4:
					Libao.Instance.openLibao(6);
					break;
				}
				break;
			}
		}
	}

	public void comeMoveUI () {
		tobPanel.GetComponent<RectTransform>().DOAnchorPosY(-42, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(68, 0.3f).SetEase(Ease.OutQuart);
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(50, 0.3f).SetEase(Ease.OutQuart);
		rightPanel.GetComponent<RectTransform>().DOAnchorPosX(-427, 0.3f).SetEase(Ease.OutQuart).OnComplete(showPanel);
	}

	public void outMoveUI (int type) {
		tobPanel.GetComponent<RectTransform>().DOAnchorPosY(42, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-68, 0.3f).SetEase(Ease.OutQuart);
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(-50, 0.3f).SetEase(Ease.OutQuart);
		rightPanel.GetComponent<RectTransform>().DOAnchorPosX(427, 0.3f).SetEase(Ease.OutQuart);

		// The panels animate out as loading starts; type 0 loads StartHUD, 1 loads MapHUD, and
		// other values only animate.
		if (type == 0) {
			LoadLevel.loadNewLevel(LoadLevel.SceneName.StartHUD.ToString());
		}
		else if (type == 1) {
			LoadLevel.loadNewLevel(LoadLevel.SceneName.MapHUD.ToString());
		}
	}

	public void setHongdian () {
		// Every dot is cleared first and the checks below only switch dots on, so the result
		// depends only on current data.
		for (int i = 0; i < heroHongdian.Length; i ++) {
			heroHongdian[i].SetActive(false);
		}

		hongdian.SetActive(false);

		chengjiu.Instance.renwuHongdian.SetActive(false);
		chengjiu.Instance.chengjiuHongdian.SetActive(false);

		// The main dot lights if any task or achievement has reached its Mubiao and is unclaimed;
		// each loop stops at the first hit.
		for (int i = 0; i < GameData.Instance.renwuObj.dataArray.Length; i ++) {
			if (GameBean.renwuBean[i].lingqu == 0 && GameBean.renwuBean[i].jindu >= GameData.Instance.renwuObj.dataArray[i].Mubiao) {
				hongdian.SetActive(true);
				chengjiu.Instance.renwuHongdian.SetActive(true);
				break;
			}
		}

		for (int i = 0; i < GameBean.chengjiuBean.Count; i ++) {
			if (GameBean.chengjiuBean[i].lingqu == 0 && GameBean.chengjiuBean[i].jindu >= GameData.Instance.chengjiuObj.dataArray[i].Mubiao) {
				hongdian.SetActive(true);
				chengjiu.Instance.chengjiuHongdian.SetActive(true);
				break;
			}
		}

		// A hero dot shows when the hero is owned, below the level cap, and gold (below lv 9) or
		// diamonds (lv 9 on) cover Upprice[lv], the same rule heroUp uses.
		for (int i = 0; i < heroHongdian.Length; i ++) {
			if (GameBean.heroBean[i].yongyou == 1 && GameBean.heroBean[i].lv < GameData.Instance.heroObj.dataArray[i].Att.Length - 1) {
				if (GameBean.heroBean[i].lv < 9) {
					if (GameData.gold >= GameData.Instance.heroObj.dataArray[i].Upprice[GameBean.heroBean[i].lv]) {
						heroHongdian[i].SetActive(true);
					}
				}
				else {
					if (GameData.diamond >= GameData.Instance.heroObj.dataArray[i].Upprice[GameBean.heroBean[i].lv]) {
						heroHongdian[i].SetActive(true);
					}
				}
			}
		}
	}

	public void aaaa () {
		// Adds 10000000 to task type `type`, then advances type until it reaches 7; successive
		// calls cover types 0 to 7 and then keep repeating 7.
		GameData.Instance.setRenwu(type, 10000000);
		if (type < 7) {
			type ++;
		}
	}
}

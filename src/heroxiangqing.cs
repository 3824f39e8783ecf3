/*
 * Shows one hero's details. showHeroInfo draws the level, health and attack bars and picks which
 * of the buy, upgrade, max-out and maxed widgets is visible. Buying goes through gold or
 * SdkControl billing depending on GameData.kaiguan_hero_RmbOrGold. Upgrades cost gold below level
 * 9 and diamonds from level 9 on. After a level change the panel is redrawn, red dots are
 * refreshed through zhujiemian.setHongdian, and state is saved. heroUp takes the hero index as a
 * parameter; the buy methods read LobbyHUDControl.Instance.heroID.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class heroxiangqing : MonoBehaviour {
	private static heroxiangqing _instance;
	public static heroxiangqing Instance	  {
		get		  {
			if (_instance == null)	  
				_instance = new heroxiangqing();
			return _instance;
		}
	}
	public Sprite[] heroNameSprite;
	public Sprite[] upTypeSprite;
	public Sprite[] yijianmanjiSprite;

	public Image heroName;
	public Image levelTiao;
	public Text dengjiText;
	public Image shengmingXinBg;
	public Image shengmingXin;
	public Image gongjiXingBg;
	public Image gongjiXing;

	public Text tezhengText;

	public Text buyPrice;
	public GameObject buyGoldPrice;
	public Image upType;
	public Text upPrice;
	public Text yijianmanjiPrice;

	public GameObject buy;
	public GameObject up;
	public GameObject yijianmanji;
	public GameObject yimanji;

	public ParticleSystem shengji;

	public GameObject shou;

	public void Awake () {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		// The hint object shows when either kaiguan_moni flag is 1.
		if (GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1) {
			shou.SetActive(true);
		}
		else {
			shou.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	public void showHeroInfo (int id) {
		// Viewing an owned hero also makes it the current heroID and saves; unowned heroes are
		// only previewed.
		if (GameBean.heroBean[id].yongyou == 1) {
			GameData.heroID = id;
			SaveData.save();
		}

		int lv = GameBean.heroBean[id].lv;
		heroDataData heroData = GameData.Instance.heroObj.dataArray[id];

		heroName.sprite = heroNameSprite[id];
		// lv is zero-based: with 10 Hp and Att entries, lv 4 fills 4/9 of the bar and the text
		// reads 5/10.
		levelTiao.DOFillAmount(lv * 1.0f / (heroData.Hp.Length - 1), 0.2f);
		dengjiText.text = (lv + 1) + "/" + heroData.Att.Length;
		// Current Hp is scaled against the last Hp entry, then by Hpmax, which is also the
		// background fill; Hp 50 of 200 with Hpmax 0.8 gives 0.2.
		float hp = heroData.Hp[lv] * 1.0f / heroData.Hp[heroData.Hp.Length - 1] * heroData.Hpmax;
		shengmingXinBg.fillAmount = heroData.Hpmax;
		shengmingXin.DOFillAmount(hp, 0.2f);
		float attack = heroData.Att[lv] * 1.0f / heroData.Att[heroData.Att.Length - 1] * heroData.Attmax;
		gongjiXingBg.fillAmount = heroData.Attmax;
		gongjiXing.DOFillAmount(attack, 0.2f);

		if (GameBean.heroBean[id].yongyou == 0) {
			// Info strings use '=' as a line separator.
			tezhengText.text = heroData.Info1.Replace("=", "\n");
			buy.SetActive(true);
			up.SetActive(false);
			yijianmanji.SetActive(false);
			yimanji.SetActive(false);

			buyPrice.color = GameData.getColor();

			if (GameData.kaiguan_hero_RmbOrGold == 1) {
				buyGoldPrice.SetActive(true);
				buyPrice.gameObject.SetActive(false);
			}
			else {
				buyGoldPrice.SetActive(false);
				buyPrice.gameObject.SetActive(true);
			}
		}
		else {
			yijianmanjiPrice.color = GameData.getColor();

			buy.SetActive(false);
			tezhengText.text = heroData.Info2.Replace("=", "\n");
			// The icon switches at level 9, the same point where heroUp moves from gold to
			// diamonds.
			if (lv < 9) {
				upType.sprite = upTypeSprite[0];
			}
			else {
				upType.sprite = upTypeSprite[1];
			}
			// Upgrade and max-out buttons show until lv reaches the last Att index; after that
			// only yimanji shows.
			if (lv < heroData.Att.Length - 1) {
				upPrice.text = string.Empty + heroData.Upprice[lv];
				up.SetActive(true);
				yijianmanji.SetActive(true);
				yimanji.SetActive(false);
			}
			else {
				up.SetActive(false);
				yijianmanji.SetActive(false);
				yimanji.SetActive(true);
			}
		}
	}

	public void buyHero () {
		Music.Instance().playSound("UI_click");

		if (GameData.kaiguan_hero_RmbOrGold == 1) {
			// Gold mode costs a fixed 10000 and grants the hero through Libao.buyLibaoOK with 1 +
			// heroID.
			if (GameData.gold >= 10000) {
				Gold.Instance.setGold(-10000);
				Libao.Instance.buyLibaoOK(1 + LobbyHUDControl.Instance.heroID);
			}
			else {
				GameData.openGold();
			}
		}
		else {
			// Billing ids: hero 2 uses 16, hero 3 uses 9, others 7 + heroID, so hero 1 uses 8.
			if (LobbyHUDControl.Instance.heroID == 2) {
				SdkControl.onBilling(16);
			}
			else if (LobbyHUDControl.Instance.heroID == 3) {
				SdkControl.onBilling(9);
			}
			else {
				SdkControl.onBilling(7 + LobbyHUDControl.Instance.heroID);
			}
		}
	}

	public void buyYijianmanji () {
		Music.Instance().playSound("UI_click");
		SdkControl.onBilling(15);
	}
	
	public void buyYijianmanjiOK () {
		if (LobbyHUDControl.Instance.moxingOK) {
			shengji.Play();
		}
		Music.Instance().playSound("UI_lvup");

		// Sets the current hero straight to its last level index, the same cap heroUp checks.
		GameBean.heroBean[LobbyHUDControl.Instance.heroID].lv = GameData.Instance.heroObj.dataArray[LobbyHUDControl.Instance.heroID].Att.Length - 1;
		showHeroInfo(LobbyHUDControl.Instance.heroID);

		GameData.Instance.setChengjiu(6, 1);
		GameData.Instance.setRenwu(5, 1);
		zhujiemian.Instance.setHongdian();

		SaveData.save();
	}

	public void heroUp (int id) {
		// A hero already at the cap gets nothing, not even a sound.
		if (GameBean.heroBean[id].lv < GameData.Instance.heroObj.dataArray[id].Att.Length - 1) {
			bool paid = false;
            
			// The price is Upprice at the current lv, read before lv increases; if the player
			// can't pay, the matching currency dialog opens and paid stays false.
			if (GameBean.heroBean[id].lv < 9) {
				if (GameData.gold >= GameData.Instance.heroObj.dataArray[id].Upprice[GameBean.heroBean[id].lv]) {
                    
					Gold.Instance.setGold(-GameData.Instance.heroObj.dataArray[id].Upprice[GameBean.heroBean[id].lv]);
					paid = true;
				}
				else {
					GameData.openGold();
				}
			}
			else {
				if (GameData.diamond >= GameData.Instance.heroObj.dataArray[id].Upprice[GameBean.heroBean[id].lv]) {
					Diamond.Instance.setDiamond(-GameData.Instance.heroObj.dataArray[id].Upprice[GameBean.heroBean[id].lv]);
					paid = true;
				}
				else {
					GameData.openDiamond();
				}
			}

			if (paid) {
				if (LobbyHUDControl.Instance.moxingOK) {
					shengji.Play();
				}
				Music.Instance().playSound("UI_lvup");
				GameBean.heroBean[id].lv ++;
                
                //新手引导 hero升级
                Invoke("addYindao", 0.1f);

                showHeroInfo(id);

				GameData.Instance.setChengjiu(6, 1);
				GameData.Instance.setRenwu(5, 1);
				zhujiemian.Instance.setHongdian();

				SaveData.save();
			}
		}
	}


    #region 新手引导

    private void addYindao()
    {
        // Moves the guide from 101 to 200, so later upgrades skip dialog 6.
        if (GameData.guideProgress == 101)
        {
            GameData.guideProgress = 200;
            ScenarioManager._Instance.ShowDialogScenario(6, null);
            SaveData.save();
        }
    }
    #endregion

}

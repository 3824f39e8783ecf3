/*
 * Drives the in-level HUD. Start parks the four edge panels off-screen and slides them in a second
 * later with DOTween. It also fills the hero portrait, level, health bars, item counts, hero icon
 * tints and level-goal rows from GameData, GameBean and GameHUDControl. Other game code then calls
 * the public setters to push score, hero and boss health, item use, boss warnings and per-hero
 * markers into the view, reaching the scene copy that Awake stores behind Instance. A coroutine
 * started in Start adds one to GameHUDControl.timeNum for each unpaused second and reports it as
 * goal type 5.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class gameUiScript : MonoBehaviour
{
	/// <summary>
	/// Holds the scene copy assigned in Awake and returned by Instance.
	/// </summary>
	private static gameUiScript _instance;

	public GameObject topPanel;
	public GameObject bottomPanel;
	public GameObject leftPanel;
	public GameObject rightPanel;
	public GameObject tabHero;
	/// <summary>
	/// Records which of the left panel's two X positions it was last sent to; leftPanelMove flips
	/// it on each call.
	/// </summary>
	private bool showLeftPanel;

	/// <summary>
	/// Start walks zhenwang and xuanwo with the same index, so xuanwo needs at least as many
	/// entries as zhenwang.
	/// </summary>
	public GameObject[] zhenwang;
	public GameObject[] xuanwo;

	public Image heroHead;
	public Text heroLvText;
	public Text countText;
	/// <summary>
	/// Shown in the score label by Update and compared against goal type 2; this class only reads
	/// it.
	/// </summary>
	public int count;
	/// <summary>
	/// defenMax is the running score total from setFenshu, defen climbs toward it by addDefen each
	/// frame, and addDefen drops to 0 once defen reaches defenMax.
	/// </summary>
	private int defenMax;
	private int defen;
	private int addDefen;

	public GameObject bossHpObj;
	public Image heroHpBg;
	public Image heroHp;
	public Image bossHp;
	public Text bossHpText;
	public Sprite[] bossHeadSprite;
	public Sprite[] bossNameSprite;
	public Image bossHead;
	public Image bossName;

	public Text[] itemNum;
	public GameObject bossCome;
	public GameObject[] bossComeObj;
	public Transform[] heroIcon;
	public Text[] renwuMubiao;
	public GameObject[] xx;

	private heroDataData data;

	public static gameUiScript Instance 
	{
		get {
			if (_instance == null) 
			{
				_instance = new gameUiScript();
			}
			return _instance;
		}
	}

	public void Awake()
	{
		_instance = this;
	}

	private void Start()
	{
		// These are off-screen offsets; uiMoveCome tweens the same panels to on-screen positions
		// one second later.
		topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,70);
		bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-100);
		leftPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100,56);
		rightPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(70,0);
		Invoke("uiMoveCome", 1f);

		setItemNum();

		// The hero ID indexes GameBean.heroBean, the hero data table and loseScript.heroSprite, so
		// all three must cover it.
		int heroID = GameHUDControl.Instance.heroID;
		int lv = GameBean.heroBean[heroID].lv;
		heroDataData heroData = GameData.Instance.heroObj.dataArray[heroID];

		heroHead.sprite = loseScript.Instance.heroSprite[heroID];
		heroLvText.text = "等级 "+(lv+1);
		countText.text = "分数 "+0;
		// Scales the hero's HP at this level against the last Hp entry, times Hpmax; e.g. Hp[lv]
		// 200, last entry 400 and Hpmax 0.8 give a fill of 0.4.
		heroHpBg.fillAmount = heroData.Hp[lv] * 1.0f / heroData.Hp[heroData.Hp.Length - 1] * heroData.Hpmax;
		setHeroHp(heroData.Hp[lv]);

		for(int i=0; i<heroIcon.Length; i++){
			setHeroIconColor(i);
		}

		// Completion marks are cleared before the goal rows are evaluated, so only goals already
		// met show a mark.
		for(int i=0; i<xx.Length; i++){
			xx[i].SetActive(false);
		}

		// Only goals whose Mubiaonum is above -1 are shown.
		for(int i=0; i<GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype.Length; i++){
			if(GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] > -1){
				setLevelMubiao(GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype[i]);
			}
		}

		for(int i=0; i<zhenwang.Length; i++){
			zhenwang[i].SetActive(false);
			xuanwo[i].SetActive(false);
		}

		StartCoroutine(updateTime());
	}

	private void Update()
	{
		// Animates the score: each frame adds addDefen to defen and clamps at defenMax; e.g.
		// setFenshu(100) from zero sets addDefen to 5, so defen reaches 100 after 20 frames.
		if(addDefen > 0){
			defen += addDefen;
			if(defen >= defenMax){
				defen = defenMax;
				addDefen = 0;
			}
			countText.text = "分数 "+count;
		}
	}

//#region 面板Move
	

	//游戏界面所有元素的移动
	public void uiMoveCome(){
		topPanel.GetComponent<RectTransform>().DOAnchorPosY(-65, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.3f).SetEase(Ease.OutQuart);
		// The left panel's OnComplete calls leftPanelMove, which slides it out to 92, and the
		// Invoke four seconds later calls it again, sending it back to -50.
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(-50, 0.3f).SetEase(Ease.OutQuart).OnComplete(leftPanelMove);
		rightPanel.GetComponent<RectTransform>().DOAnchorPosX(-62.9f, 0.3f).SetEase(Ease.OutQuart);


        Invoke("leftPanelMove", 4f);
	}

	//游戏界面所有元素的移出
	public void uiMoveOut(){
		topPanel.GetComponent<RectTransform>().DOAnchorPosY(80, 0.3f).SetEase(Ease.OutQuart);
		bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-150, 0.3f).SetEase(Ease.OutQuart);
		leftPanel.GetComponent<RectTransform>().DOAnchorPosX(-100, 0.3f).SetEase(Ease.OutQuart);
		rightPanel.GetComponent<RectTransform>().DOAnchorPosX(70, 0.3f).SetEase(Ease.OutQuart);
	}

	//英雄界面的移入
	public void tabHeroCome(){

		tabHero.GetComponent<RectTransform>().DOAnchorPosY(-88, 0.3f).SetEase(Ease.OutQuart);
	}

	//英雄界面的移出
	public void tabHeroOut(){
		tabHero.GetComponent<RectTransform>().DOAnchorPosY(-250, 0.3f).SetEase(Ease.OutQuart);
	}

	//调整界面移入移出
	public void leftPanelMove(){
		// Toggles between X 92 and -50, the position uiMoveCome leaves it at.
		if(!showLeftPanel){
			showLeftPanel = true;
			leftPanel.GetComponent<RectTransform>().DOAnchorPosX(92, 0.3f).SetEase(Ease.OutQuart);
		}else{
			showLeftPanel = false;
			leftPanel.GetComponent<RectTransform>().DOAnchorPosX(-50, 0.3f).SetEase(Ease.OutQuart);
		}
	}

	//设置英雄头像颜色
	public void setHeroIconColor(int id){
		// The heroIcon index is the hero ID in GameBean.heroBean; heroes whose yongyou is below 1
		// get a grey tint and the rest white.
		if(GameBean.heroBean[id].yongyou<1){
			heroIcon[id].GetComponent<Button>().image.color = new Color(0.7f,0.7f,0.7f);
		}else{
			heroIcon[id].GetComponent<Button>().image.color = Color.white;
		}
	}
//#endregion

//#region 基础系统
	// 道具数量
	public void setItemNum(){
		// Shows only slots 0 and 1, the same ids useItem takes.
		itemNum[0].text = ""+GameData.itemNum[0];
		itemNum[1].text = ""+GameData.itemNum[1];
	}

	// 设置分数
	public void setFenshu(int num){
		// Scores accumulate in defenMax, and the step is a twentieth of the running total with a
		// minimum of 1; e.g. a defenMax of 15 gives 0, which becomes 1.
		defenMax += num;
		addDefen = defenMax / 20;
		if(addDefen < 1){
			addDefen = 1;
		}
	}

	// 设置Hero当前血量
	public void setHeroHp(float num){
		data = GameData.Instance.heroObj.dataArray[GameHUDControl.Instance.heroID];
		// Uses the same scale as the background bar in Start, tweened over 0.2 s, so full HP at
		// the current level fills heroHp to heroHpBg's length.
		heroHp.DOFillAmount(num * 1.0f / data.Hp[data.Hp.Length - 1] * data.Hpmax, 0.2f);
	}
//#endregion

//#region 仗王设置
	//设置真王
	public void setZhenwang(int id,bool boo){
		if(boo){
			zhenwang[id].SetActive(true);
		}else{
			zhenwang[id].SetActive(false);
		}
	}

	//设置选我
	public void setXuanwo(int id,bool boo){
		if(boo){
			xuanwo[id].SetActive(true);
		}else{
			xuanwo[id].SetActive(false);
		}
	}
//#endregion	

	
	//设置Boss来袭
	public void showBossCome(int id){
		// Pauses the level while the warning is up; closeBossCome clears the pause.
		LevelControl._Instance.isPause = true;

		bossCome.SetActive(true);
		bossComeObj[id].SetActive(true);
	}

	//关闭Boss来袭
	public void closeBossCome(){
		LevelControl._Instance.isPause = false;

		bossCome.SetActive(false);
		// Hides warning variants 0 to 2, whichever id was shown.
		bossComeObj[0].SetActive(false);
		bossComeObj[1].SetActive(false);
		bossComeObj[2].SetActive(false);
	}

	//设置Boss血条
	public void showBossHp(bool boo,int hpMax){
		if(boo){
			bossHpText.text = hpMax+"/"+hpMax;
			bossHpObj.SetActive(true);
			// The bar is reset to empty and then filled over 0.5 s, while the text already reads
			// full.
			bossHp.fillAmount = 0;	
			bossHp.DOFillAmount(1,0.5f);
	

		}else{
			bossHpObj.SetActive(false);
		}
	}

	//修改Boss血量
	public void setBossHp(int hp,int hpMax){
		bossHpText.text = hp+"/"+hpMax;
		// Multiplying by 1.0f forces float division; e.g. 30 of 120 fills a quarter.
		bossHp.DOFillAmount(hp * 1.0f / hpMax,0.2f);
	
	}

	//设置头像和名称
	public void setBossHead(int id){
		bossHead.sprite = bossHeadSprite[id];
		bossName.sprite = bossNameSprite[id];
	}

	//	ID，0：生命守护 1：超级护盾
	public void useItem(int id){
		// With stock, it spends one, refreshes the labels, records progress through
		// setChengjiu(5,1) and setRenwu(7,1), saves, then applies the effect to
		// GameManager.CurPigController. With no stock, kaiguan_10 equal to 1 opens Libao offer 6
		// and anything else shows a tip.
		if (GameData.itemNum[id] > 0) {
			GameData.itemNum[id]--;

			setItemNum ();
			GameData.Instance.setChengjiu(5,1);
			GameData.Instance.setRenwu(7,1);
			SaveData.save ();

			if (id == 0) {
				Music.Instance().playSound("item_blood");
				GameManager.CurPigController.AddHP(100);

			} else if (id == 1) {
				Music.Instance().playSound("item_invincible");
				GameManager.CurPigController.SetShield(true);
			}

		} else {
			if(GameData.kaiguan_10 == 1){
				Libao.Instance.openLibao(6);
			
			}else{
				MyTips.Instance.openTips ("道具已用完");
			}
		}



	}

	/// <summary>
	/// Rebuilds every goal row from the level table: the text shows current progress and xx[i]
	/// marks a met goal, so renwuMubiao and xx need as many entries as Mubiaotype. Types 3 and 6
	/// can also clear the mark, while the other types only set it.
	/// </summary>
	public void setLevelMubiao(int type){

		for(int i=0; i<GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype.Length; i++){
			if(GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] > -1){

				renwuMubiao[i].transform.parent.gameObject.SetActive(true);
				switch(GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype[i]){
				case 0:
					renwuMubiao[i].text = "通过本关";
					if(winScript.Instance.win){
						xx[i].SetActive(true);
					}	
					break;
				case 1:
					renwuMubiao[i].text = "击杀怪物数量"+GameHUDControl.Instance.jishaNum+"/"+GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]+"个";
					if(GameHUDControl.Instance.jishaNum >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]){
						xx[i].SetActive(true);
					}
					break;
				case 2:
					renwuMubiao[i].text = "得分达到"+count+"/"+GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]+"以上";
					if(count >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]){
						xx[i].SetActive(true);
					}
					break;
				case 3:
					renwuMubiao[i].text = "不被陷阱伤害";
					if(GameHUDControl.Instance.xianjingshanghai < 1){
						xx[i].SetActive(true);
					}else{
						xx[i].SetActive(false);
					}
					break;
				case 4:
					renwuMubiao[i].text = "探索秘密区域"+GameHUDControl.Instance.mimiquyu+"/"+GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i];
					if(GameHUDControl.Instance.mimiquyu >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]){
						xx[i].SetActive(true);
					}
					break;
				case 5:
					// Type 5 is marked only on a win with timeNum at or under the level's Time.
					renwuMubiao[i].text = "限时"+GameHUDControl.Instance.timeNum+"/"+GameData.Instance.levelObj.dataArray[GameData.guanID].Time+"秒内通关";
					if(winScript.Instance.win && GameHUDControl.Instance.timeNum <= GameData.Instance.levelObj.dataArray[GameData.guanID].Time){
						xx[i].SetActive(true);
					}
					break;
				case 6:
					renwuMubiao[i].text = "没有主角阵亡";
					if(GameHUDControl.Instance.siwangNum < 1){
						xx[i].SetActive(true);
					}else{
						xx[i].SetActive(false);
					}
					break;
				case 7:
					renwuMubiao[i].text = "收集棒棒糖"+GameHUDControl.Instance.bangbangtangNum+"/"+GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]+"个";
					if(GameHUDControl.Instance.bangbangtangNum >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]){
						xx[i].SetActive(true);
					}
					break;
				}

			}else{
				renwuMubiao[i].transform.parent.gameObject.SetActive(false);

			}
		}
	

			
		
	}

	/// <summary>
	/// Loops without end, waiting one second per pass and skipping the tick while LevelControl is
	/// paused.
	/// </summary>
	private static IEnumerator updateTime() {
		while (true) {
			yield return new WaitForSeconds(1f);
			if(!LevelControl._Instance.isPause){
				GameHUDControl.Instance.timeNum++;
				GameHUDControl.Instance.setMubiao(5,GameHUDControl.Instance.timeNum);
			}
			
			
		}
	}
}

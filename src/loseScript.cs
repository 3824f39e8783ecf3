/*
 * Shows the defeat screen, which offers items and, when one is available, a hero purchase.
 * openLose first hands off to qiangjinbiScript when its gold event is switched on and not yet
 * open. That panel's closeGold calls openLose again, and its open flag then routes the call to the
 * real panel. buyItem spends diamonds on five of an item or starts billing for the offered hero,
 * then saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class loseScript : MonoBehaviour
{
	private static loseScript _instance;

	public GameObject losePanel;
	public GameObject info;
	/// <summary>
	/// Indexed by hero ID; gameUiScript also reads it for the HUD portrait.
	/// </summary>
	public Sprite[] heroSprite;
	public GameObject[] item;
	public Text[] itemNum;
	public Text[] price;
	public Text heroName;
	public Image heroImage;
	public GameObject shou;
	
	public static loseScript Instance 
	{
		get {
			if (_instance == null) 
			{
				_instance = new loseScript();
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
		info.SetActive (false);
		// The shou object is shown when either kaiguan_moni_17 or kaiguan_moni_18 is 1.
		if(GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1){
			shou.SetActive(true);
		}else{
			shou.SetActive(false);
		}

	}
	
	private void Update ()
	{
	}
	
	private int heroID;

	public bool lose;
	
	//死亡购买界面
	public void openLose(){
		lose = true;
		if(GameData.kaiguan_qiangjinbi_20 == 1 && qiangjinbiScript.Instance.open == false){
			qiangjinbiScript.Instance.openGold();
		}else{
			Music.Instance().playSound("UI_gamelose");
			losePanel.SetActive(true);
			
			// Slot 0 shows item 1 and slot 1 shows item 0, the same crossing buyItem keeps.
			itemNum[0].text = "已拥有"+GameData.itemNum[1]+"个";
			itemNum[1].text = "已拥有"+GameData.itemNum[0]+"个";
			
			price[0].text = ""+GameData.itemPrice[1];
			price[1].text = ""+GameData.itemPrice[0];
			
			heroID = GameBean.getBuyHeroID();
			// With no hero to offer (a negative id) or with kaiguan_12 off, two slots sit at -64
			// and 64; otherwise three sit at -128, 0 and 128.
			if(heroID < 0 || GameData.kaiguan_12 == 0){
				item[2].SetActive(false);
				item[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-64,-28);
				item[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(64,-28);
			}else{
				item[2].SetActive(true);
				item[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-128,-28);
				item[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0,-28);
				item[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(128,-28);
				price[2].color = GameData.getColor();
				heroName.text = GameData.Instance.heroObj.dataArray[heroID].Name;
				heroImage.sprite = heroSprite[heroID];
				
			}

			// info appears one second after the panel.
			Invoke("showInfo",1f);

			TalkingDataControl.onFailed(GameData.guanID+"", "角色死亡");
		}

	}
	
	//关闭购买界面
	public void closeLose(){
		losePanel.SetActive(false);
	}


	void showInfo(){
		info.SetActive (true);
	}

	public void buyItem(int id){
		switch(id){
		case 0:
			// Case 0 buys five of item 1 and case 1 buys five of item 0; without enough diamonds
			// it calls GameData.openDiamond instead.
			if(GameData.diamond >= GameData.itemPrice[1]){
				Diamond.Instance.setDiamond(-GameData.itemPrice[1]);
				
				GameData.itemNum[1] += 5;
				
				itemNum[0].text = "已拥有"+GameData.itemNum[1]+"个";
				
				MyTips.Instance.openTips("超级护盾+5");
				
			}else{
				GameData.openDiamond();
			}
			break;
		case 1:
			if(GameData.diamond >= GameData.itemPrice[0]){
				Diamond.Instance.setDiamond(-GameData.itemPrice[0]);
				
				GameData.itemNum[0] += 5;
				
				itemNum[1].text = "已拥有"+GameData.itemNum[0]+"个";
				
				MyTips.Instance.openTips("生命守护+5");
			}else{
				GameData.openDiamond();
			}
			break;
		case 2:
			// Heroes 2 and 3 use their own billing ids; the rest map to 7 + heroID, as in
			// heroxiangqing.buyHero.
			SdkControl.onBilling(heroID == 2 ? 16 : heroID == 3 ? 9 : heroID+7);
			break;
		}
		SaveData.save ();
		
		
	}
}

/*
 * Holds the game's static state and the config tables. The state covers switch flags (kaiguan_*,
 * where the code tests for 1), currency, guide progress, sound settings and mail; the table
 * references are set on the component. Awake keeps only the first instance. setRenwu and
 * setChengjiu match config rows by type and write progress into the parallel bean lists in
 * GameBean. They refresh lobby UI when a lobby is loaded and save through SaveData after any
 * change. Static helpers open shop or gift panels and switch sound settings.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameData : MonoBehaviour {

	public static int kaiguan_1 = 1;
	public static int kaiguan_2;
	public static int kaiguan_3;//礼包开关	
	public static int kaiguan_4;
	public static int kaiguan_5;
	public static int kaiguan_6;
	public static int kaiguan_7;
	public static int kaiguan_8;
	public static int kaiguan_9;
	public static int kaiguan_10;
	public static int kaiguan_11;//抽奖开关
	public static int kaiguan_12;
	public static int kaiguan_SDK_other_13;
	public static int kaiguan_SDK_YD_14;
	public static int kaiguan_SDK_DX_15;
	public static int kaiguan_SDK_LT_16;
	public static int kaiguan_moni_17;
	public static int kaiguan_moni_18;
	public static int kaiguan_yifu_19;
	public static int kaiguan_qiangjinbi_20;
	public static int kaiguan_SDK_MM;
	public static int kaiguan_Wobilibao;
	public static int kaiguan_hero_RmbOrGold;
	public static int kaiguan_guanggao = 0;
	public heroData heroObj;
	public chengjiuData chengjiuObj;
	public renwuData renwuObj;
	public levelData levelObj;
	public goldData goldObj;
	public diamondData diamondObj;
	public choujiang1 choujiang1Obj;
	public choujiang2 choujiang2Obj;
	public choujiang3 choujiang3Obj;
	public qiandaoData qiandaoObj;
	public huoyueData huoyueObj;
	public mapStarData mapStarObj;
	private static GameData _instance;
	public static GameData Instance
	{
		get
		{
			if(_instance == null) 
			{
				_instance = new GameData();
			}
			return _instance;
		}
	}
	public static int netWorkState = 0;
	public static long ram = 0;
	public static string oldVer = "0.00.001";
	public static int oneGame = 0;
	public static int yinyue = 0;
	public static int yinxiao = 0;
	public static int heroID;
	public static int guanID;
	public static int levelType;
	public static int tili;
	public static int buyTiliCishu;
	public static int gold;
	public static int diamond;
	public static int[] huoyueLingqu = new int [5];
	public static int huoyuedu;
	public static int fuhuoPrice = 200;
	public static int[] itemNum = new int [2];
	public static int[] itemPrice=new int[]{100,100};
	public static int guideProgress = 0;
	public static int xinshoulibao;
	public static int qiandaoNum;
	public static string oneTime;
	public static string qiandaoTime;
	public static int jinriqiandao;
	public static float bgSpeed = 3;
	public static string severTime = "01/01/2016";
	public static bool isNewDay = false;
	public static int[] mapJiangli = new int[3];
	public static string oldMailIDs = string.Empty;
	public static List<MailData> mails = new List<MailData> ();
	public static List<string> noitce = new List<string>();
	public static int tryOnMapID = 0;
	public static bool isteaching = false;
	// Use this for initialization
	public void Awake () 
	{
		// A second GameData, for example from reloading the scene that holds one, destroys its
		// whole GameObject, so the first stays the only instance.
		if (_instance != null) 
		{
			DestroyImmediate(gameObject);
			return;
		}
		_instance = this;
		Debug.Log ("GameData-->Start");
	}
	private void initData()
	{

	}
	//-----------------------公共函数---------------------
	public static void openGold()//打开金币礼包ui
	{
		// Switch 3 decides between opening the gold gift pack (index 0) and showing only a
		// not-enough-gold tip; openDiamond does the same with index 1.
		if(kaiguan_3==1)
		{
			Libao.Instance.openLibao(0);
		}
		else
		{
			MyTips.Instance.openTips("金币不足！");
		}
	}
	public static void openDiamond()//打开钻石礼包ui
	{
		if(kaiguan_3==1)
		{
			Libao.Instance.openLibao(1);
		}
		else
		{
			MyTips.Instance.openTips("钻石不足！");
		}
	}
	public static void openTili()
	{
		Shop.Instance.openShop(2);
	}
	public static void setYinyue(Toggle obg)
	{
		// Turning music on resumes the track in Music.musicID. Either way the new setting is saved
		// at once.
		if (obg.isOn) {
			yinyue =1;
			Music.Instance().playMusic(Music.musicID);
		} else {
			Music.Instance().PauseMusic();
			yinyue =0;
		}	
		SaveData.save ();
	}
	public static void setYinxiao(Toggle obg)
	{
		if (obg.isOn){
			yinxiao = 1;
		} else {
			yinxiao = 0;
		}	
		SaveData.save ();
	}
	/// <summary>
	/// Keeps read mail IDs as one comma-separated string. The first ID is stored alone; later ones
	/// are appended only after every stored ID is checked. So '3,7' plus 7 stays '3,7', and plus 9
	/// becomes '3,7,9'.
	/// </summary>
	public void addOldMailID(int id)
	{
		if (oldMailIDs.Equals (string.Empty)) {
			oldMailIDs = oldMailIDs+string.Empty + id;
		}else{
			string[] str = oldMailIDs.Split(',');
			for(int i=0;i<str.Length;i++)
			{
				if(id==int.Parse(str[i]))
				{
					return;
				}
			}
			oldMailIDs = oldMailIDs+ "," + id;
		}
	}
	public static Color getColor()
	{
		Color a = new Color(1,1,1,1);
		// With switch 1 on the colour is opaque white. Otherwise every channel, alpha included, is
		// 0.5, which gives a dimmed half-transparent tint.
		if(kaiguan_1==1)
		{
			a = new Color(1,1,1,1);
		}
		else
		{
			a = new Color(0.5f,0.5f,0.5f,0.5f);
		}
		return a;
	}
	/// <summary>
	/// Advances only the first task row of the given type that is unclaimed and below its target,
	/// then stops; GameBean.renwuBean[i] is the record for row i. jilu becomes 1 on progress and 2
	/// on completion, and any nonzero value triggers a save.
	/// </summary>
	public void setRenwu(int type,int num)
	{
		int jilu = 0;
		for (int i = 0; i < renwuObj.dataArray.Length; i++) 
		{
			if (renwuObj.dataArray [i].Type == type) 
			{
				if (GameBean.renwuBean [i].lingqu == 0) 
				{
					if(GameBean.renwuBean[i].jindu<renwuObj.dataArray [i].Mubiao)
					{
						// Progress is clamped to the target: with Mubiao 5, jindu 4 and num 3, the
						// sum 7 is cut back to 5, which completes the task.
						GameBean.renwuBean [i].jindu=GameBean.renwuBean [i].jindu + num;
						if(GameBean.renwuBean[i].jindu>=renwuObj.dataArray [i].Mubiao)
						{
							GameBean.renwuBean[i].jindu = renwuObj.dataArray[i].Mubiao;
						}
						// The lobby UI calls run only when a lobby HUD exists, so progress made
						// during a level is stored without touching lobby panels.
						if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setRenwuJindu(i);
						jilu = 1;
						if(GameBean.renwuBean[i].jindu>=renwuObj.dataArray [i].Mubiao)
						{
							jilu = 2;
							if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setRenwuButton(i);
							if(LobbyHUDControl.Instance!=null)zhujiemian.Instance.setHongdian();
						}
						break;
					}
				}
			}
		}
		if (jilu > 0) {
			SaveData.save ();
		}
	}
	/// <summary>
	/// Unlike setRenwu there is no break: every unclaimed, unfinished achievement of the type
	/// moves, and each one that completes shows its name in a tip.
	/// </summary>
	public void setChengjiu(int type,int num)
	{
		int jilu = 0;
		switch (type)
		{
		case 7:
			for (int i = 0; i < chengjiuObj.dataArray.Length; i++) 
			{
				if (chengjiuObj.dataArray [i].Type == type) 
				{
					if (GameBean.chengjiuBean [i].lingqu == 0) 
					{
						if(GameBean.chengjiuBean [i].jindu<chengjiuObj.dataArray [i].Mubiao)
						{
							// Type 7 takes num as the new progress value rather than adding it.
							// openWin passes guanID+1, so clearing level index 4 sets progress to
							// 5.
							GameBean.chengjiuBean [i].jindu=num;
							if(GameBean.chengjiuBean[i].jindu>=chengjiuObj.dataArray [i].Mubiao)
							{
								GameBean.chengjiuBean[i].jindu =chengjiuObj.dataArray [i].Mubiao;
							}
							jilu = 1;
							if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setChengjiuJindutiao(i);
							if(GameBean.chengjiuBean[i].jindu>=chengjiuObj.dataArray [i].Mubiao)
							{
								MyTips.Instance.openChengjiuTips(chengjiuObj.dataArray[i].Name);
								jilu = 2;
								if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setChengjiuButton(i);
								if(LobbyHUDControl.Instance!=null)zhujiemian.Instance.setHongdian();
							}
						}
					}
				}
			}
			break;
		default:
			for (int i = 0; i < chengjiuObj.dataArray.Length; i++) 
			{
				if (chengjiuObj.dataArray [i].Type == type) 
				{
					if (GameBean.chengjiuBean [i].lingqu == 0) 
					{
						if(GameBean.chengjiuBean[i].jindu<chengjiuObj.dataArray [i].Mubiao)
						{
							// All other types add num and clamp at Mubiao, the same way tasks do.
							GameBean.chengjiuBean [i].jindu = GameBean.chengjiuBean [i].jindu + num;
							if(GameBean.chengjiuBean[i].jindu>=chengjiuObj.dataArray [i].Mubiao)
							{
								GameBean.chengjiuBean[i].jindu = chengjiuObj.dataArray[i].Mubiao;
							}
							jilu = 1;
							if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setChengjiuJindutiao(i);
							if(GameBean.chengjiuBean[i].jindu>=chengjiuObj.dataArray [i].Mubiao)
							{
								MyTips.Instance.openChengjiuTips(chengjiuObj.dataArray[i].Name);
								jilu = 2;
								if(LobbyHUDControl.Instance!=null)chengjiu.Instance.setChengjiuButton(i);
								if(LobbyHUDControl.Instance!=null)zhujiemian.Instance.setHongdian();
							}
						}
					}
				}
			}
			break;
		}
		if (jilu > 0) {
			SaveData.save ();
		}
	}
}

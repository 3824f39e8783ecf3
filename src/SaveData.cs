/*
 * Saves game progress to Unity PlayerPrefs and loads it back. save writes the GameData fields and
 * each entry of the GameBean lists under keys made of a prefix plus an index, then flushes. read
 * loads the same keys, fills in defaults and applies fixed adjustments, then starts a coroutine
 * that counts seconds. Keys depend on position, so the arrays and lists must have the same lengths
 * and order when saving and reading. read needs those collections already filled and needs
 * GameData.Instance to exist.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System;


public class SaveData 
{

	/// <summary>
	/// Seconds counted by updateTime. Each call to read starts another counter, so each running
	/// counter adds one per second.
	/// </summary>
	public static int miao = 0;
	
	public SaveData()
	{
	}

	public static void  save()
    {
		// ram goes up by one on every save. It is stored as a string and read back with
		// long.Parse, because PlayerPrefs only stores int, float and string.
		GameData.ram++;
		PlayerPrefs.SetString("ram",GameData.ram+"");
		PlayerPrefs.SetString("oldMailIDs", GameData.oldMailIDs);
		PlayerPrefs.SetString("severTime",GameData.severTime);
		PlayerPrefs.SetInt("guideProgress", GameData.guideProgress);//guideProgress
		PlayerPrefs.SetInt("guanID", GameData.guanID);
		
		PlayerPrefs.SetInt("xinshoulibao",GameData.xinshoulibao);
		
		PlayerPrefs.SetInt("Yinyue", GameData.yinyue);
		PlayerPrefs.SetInt("Yinxiao", GameData.yinxiao);
		PlayerPrefs.SetInt("Qiandao",GameData.qiandaoNum);
		PlayerPrefs.SetInt("Jinriqiandao",GameData.jinriqiandao);
		PlayerPrefs.SetInt("Gold", GameData.gold);
		PlayerPrefs.SetInt("Diamond", GameData.diamond);
		PlayerPrefs.SetInt("Tili", GameData.tili);
		PlayerPrefs.SetInt("Tilicishu", GameData.buyTiliCishu);
		PlayerPrefs.SetInt("Huoyuedu", GameData.huoyuedu);
		// Each slot gets its own key, so a three-slot array writes HuoyueLingqu0, HuoyueLingqu1
		// and HuoyueLingqu2.
		for (int i=0;i<GameData.huoyueLingqu.Length;i++)
		{
			PlayerPrefs.SetInt("HuoyueLingqu"+i, GameData.huoyueLingqu[i]);
		}
		PlayerPrefs.SetInt("heroID", GameData.heroID);

		for (int i=0;i<GameData.itemNum.Length;i++)
		{
			PlayerPrefs.SetInt("Item"+i, GameData.itemNum[i]);
		}
		for (int i=0;i<GameData.mapJiangli.Length;i++)
		{
			PlayerPrefs.SetInt("MapJiangli"+i, GameData.mapJiangli[i]);
		}
		
		
        // The list index is part of the key, so inserting or reordering entries would load old
        // values into the wrong entries.
        for (int i=0;i<GameBean.heroBean.Count;i++)
        {
			PlayerPrefs.SetInt("heroLv"+i, GameBean.heroBean[i].lv);
			PlayerPrefs.SetInt("heroYongyou"+i, GameBean.heroBean[i].yongyou);
		}
		
		for (int i=0;i<GameBean.chengjiuBean.Count;i++)
		{
			PlayerPrefs.SetInt("chengjiuJindu"+i, GameBean.chengjiuBean[i].jindu);
			PlayerPrefs.SetInt("chengjiuLingqu"+i, GameBean.chengjiuBean[i].lingqu);
		}
		for (int i=0;i<GameBean.renwuBean.Count;i++)
		{
			PlayerPrefs.SetInt("renwuJindu"+i, GameBean.renwuBean[i].jindu);
			PlayerPrefs.SetInt("renwuLingqu"+i, GameBean.renwuBean[i].lingqu);
			PlayerPrefs.SetInt("renwuXianshi"+i, GameBean.renwuBean[i].xianshi);
		}
		
		for (int i=0;i<GameBean.levelBean.Count;i++)
        {
			PlayerPrefs.SetInt("LevelStar"+i,GameBean.levelBean[i].star);
			PlayerPrefs.SetInt("LevelStarYX"+i,GameBean.levelBean[i].starYX);
		}
		PlayerPrefs.SetInt ("tryOnMapID", GameData.tryOnMapID);
		// Writes the pending values to disk.
		PlayerPrefs.Save ();
		Debug.Log ("保存完毕  钻石="+GameData.diamond +" GameData.ram=="+GameData.ram);
		
	}

	public static void saveOneGame(){
		// oneGame is written only here. save never writes it, though read loads it.
		UnityEngine.PlayerPrefs.SetInt ("oneGame", GameData.oneGame);
		UnityEngine.PlayerPrefs.Save ();
	}

	public static void read(){
		
		
		
		// On first run the default "0" parses to 0. A stored value that is not a number makes
		// long.Parse throw.
		GameData.ram = long.Parse( PlayerPrefs.GetString("ram","0"));
		GameData.oldMailIDs = PlayerPrefs.GetString ("oldMailIDs", "");
		// GetInt with no default gives 0 when the key is missing.
		GameData.oneGame = PlayerPrefs.GetInt("oneGame");
		// Falls back to the value severTime already holds.
		GameData.severTime= PlayerPrefs.GetString("severTime",GameData.severTime);
		GameData.guideProgress = PlayerPrefs.GetInt("guideProgress");//guideProgress
		GameData.guanID = PlayerPrefs.GetInt("guanID");
		GameData.xinshoulibao = PlayerPrefs.GetInt("xinshoulibao");
		// On first run music and sound default to 1, gold to 1000 and tili to 30.
		GameData.yinyue = PlayerPrefs.GetInt("Yinyue", 1);
		GameData.yinxiao = PlayerPrefs.GetInt("Yinxiao", 1);
		GameData.qiandaoNum = PlayerPrefs.GetInt("Qiandao");
		GameData.jinriqiandao = PlayerPrefs.GetInt("Jinriqiandao");
		// OneTime and QiandaoTime are written only by saveOneTime and saveQiandaoTime, which do
		// not call PlayerPrefs.Save themselves.
		GameData.oneTime= PlayerPrefs.GetString("OneTime");
		GameData.qiandaoTime = PlayerPrefs.GetString("QiandaoTime");
		GameData.gold = PlayerPrefs.GetInt("Gold", 1000);
		GameData.diamond = PlayerPrefs.GetInt("Diamond");
		GameData.tili = PlayerPrefs.GetInt("Tili", 30);
		GameData.buyTiliCishu= PlayerPrefs.GetInt("Tilicishu");
		GameData.huoyuedu= PlayerPrefs.GetInt("Huoyuedu");
		for (int i=0;i<GameData.huoyueLingqu.Length;i++)
		{
			GameData.huoyueLingqu[i]=PlayerPrefs.GetInt("HuoyueLingqu"+i);
		}
		GameData.heroID=PlayerPrefs.GetInt("heroID");
		
		for (int i=0;i<GameData.itemNum.Length;i++)
		{
			GameData.itemNum[i]=PlayerPrefs.GetInt("Item"+i);
		}
		for (int i=0;i<GameData.mapJiangli.Length;i++)
		{
			GameData.mapJiangli[i]=PlayerPrefs.GetInt("MapJiangli"+i);
		}
		
		
		for (int i=0;i<GameBean.heroBean.Count;i++)
		{
			GameBean.heroBean[i].lv= PlayerPrefs.GetInt("heroLv"+i);
			GameBean.heroBean[i].yongyou=PlayerPrefs.GetInt("heroYongyou"+i);
			// Hero 0 is marked as owned whatever was stored.
			if(i==0)GameBean.heroBean[i].yongyou = 1;
		}
	
		
		for (int i=0;i<GameBean.chengjiuBean.Count;i++)
		{
			GameBean.chengjiuBean[i].jindu=PlayerPrefs.GetInt("chengjiuJindu"+i);
			GameBean.chengjiuBean[i].lingqu=PlayerPrefs.GetInt("chengjiuLingqu"+i);
			
		}
		for (int i=0;i<GameBean.renwuBean.Count;i++)
		{
			GameBean.renwuBean[i].jindu=PlayerPrefs.GetInt("renwuJindu"+i);
			GameBean.renwuBean[i].lingqu=PlayerPrefs.GetInt("renwuLingqu"+i);
			GameBean.renwuBean[i].xianshi=PlayerPrefs.GetInt("renwuXianshi"+i);
		}
		
		// On first run the stored value is 0, so the first eight tasks get xianshi set to 1. This
		// needs at least eight entries in renwuBean.
		if(GameBean.renwuBean[0].xianshi<1){
			for (int i=0;i<8;i++)
	        {
				GameBean.renwuBean[i].xianshi=1;
			}
		}
		
		for (int i=0;i<GameBean.levelBean.Count;i++)
		{
			GameBean.levelBean[i].star= PlayerPrefs.GetInt("LevelStar"+i);
			GameBean.levelBean[i].starYX=PlayerPrefs.GetInt("LevelStarYX"+i);
			// Level 0 is raised to star 1 and starYX 1 when its stored star is below 1.
			if(i==0 && GameBean.levelBean[i].star<1){
				GameBean.levelBean[i].star=1;
				GameBean.levelBean[i].starYX=1;
			}
		}
		// Replaces the loaded stars. With 30 levels, every level gets 2 and guanID becomes 29.
		if (FrameworkInit.Instance.isOpenAllLevel) {
			for (int i=0;i<GameBean.levelBean.Count;i++)
			{
				GameBean.levelBean[i].star=2;
				GameBean.levelBean[i].starYX=2;
			}
			GameData.guanID = GameBean.levelBean.Count - 1;
		}
		GameData.tryOnMapID = PlayerPrefs.GetInt ("tryOnMapID", 0);

		if (!FrameworkInit.Instance.isShowGuide) {
			// Overrides any saved guide progress.
			GameData.guideProgress = 1000;
		}

		GameData.Instance.StartCoroutine (updateTime ());

		Debug.Log ("读取完毕  钻石="+ GameData.diamond);


	}

	public static void saveOneTime(){
		// Records only the first time. Later calls do nothing while oneTime is non-empty.
		if(string.IsNullOrEmpty(GameData.oneTime)){
			GameData.oneTime = System.DateTime.Now.ToString ();
			PlayerPrefs.SetString ("OneTime", GameData.oneTime);
		}
	}
	public static void saveQiandaoTime(){
		// Keeps only the date, in the current culture's short format.
		GameData.qiandaoTime = System.DateTime.Now.ToShortDateString().ToString ();
		PlayerPrefs.SetString ("QiandaoTime", GameData.qiandaoTime);
	}

	/// <summary>
	/// Loops until the coroutine is stopped or the host object is destroyed or deactivated.
	/// </summary>
	private static IEnumerator updateTime(){
		while (true) {
			yield return new WaitForSeconds(1f);
			miao++;
		}
	}
	public static void delAll(){
		// Removes every PlayerPrefs key, including keys this class does not write.
		PlayerPrefs.DeleteAll ();
	}
	
	
	
	
}

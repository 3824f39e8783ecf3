/*
 * Builds the player's progress records as static lists that match GameData's config tables index
 * for index: one hero, level, achievement and task record per table row. Start keeps only the
 * first instance, fills the lists with defaults (hero 0 owned, level 0 given star value 1), then
 * calls SaveData.read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameBean : MonoBehaviour {

	private static GameBean _instance;
	public static List<HeroBean> heroBean = new  List<HeroBean>();
	public static List<ChengjiuBean> chengjiuBean = new  List<ChengjiuBean>();
	public static List<RenwuBean> renwuBean = new  List<RenwuBean>();
	public static List<LevelBean> levelBean = new  List<LevelBean>();

	public static GameBean Instance
	{
		get
		{
			if(_instance == null) 
			{
				_instance = new GameBean();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// This runs in Start rather than Awake, so GameData's Awake has already set its instance
	/// before the config tables are read. Any later copy destroys itself.
	/// </summary>
	public void Start () 
	{
		if (_instance != null) 
		{
			DestroyImmediate(gameObject);
			return;
		}
		_instance = this;
		init(); 
	}
	
	private void init()
	{
		newHero ();
		newLevel ();
		newChengjiu ();
		newRenwu ();
		SaveData.read ();
	}
	private void newHero()
	{
		for (int i = 0; i < GameData.Instance.heroObj.dataArray.Length; i++) 
		{
			HeroBean bean = new HeroBean ();
			if (i == 0)
				bean.yongyou = 1;
			heroBean.Add (bean);
		}
		Debug.Log ("主角bean长度============="+heroBean.Count);
	}
	private void newLevel()
	{
		for (int i = 0; i < GameData.Instance.levelObj.dataArray.Length; i++) 
		{
			LevelBean bean = new LevelBean ();
			if (i == 0) {
				bean.star = 1;
				bean.starYX=1;
			}
			levelBean.Add (bean);
		}
		Debug.Log ("关卡bean长度============="+levelBean.Count);
	}
	public static void newChengjiu()
	{
		for (int i = 0; i < GameData.Instance.chengjiuObj.dataArray.Length; i++) 
		{
			ChengjiuBean bean = new ChengjiuBean ();
			chengjiuBean.Add (bean);
		}
		Debug.Log ("成就bean长度============="+chengjiuBean.Count);
	}
	public static void newRenwu()
	{
		// Clearing first lets this public method be called again to rebuild the task list from
		// scratch.
		renwuBean.Clear();
		for (int i = 0; i < GameData.Instance.renwuObj.dataArray.Length; i++) 
		{
			RenwuBean bean = new RenwuBean ();
			renwuBean.Add (bean);
		}
		Debug.Log ("任务bean长度============="+renwuBean.Count);
	}
	public static int getBuyHeroID()
	{
		// Returns the first hero index, counting from 1, whose yongyou is below 1, or -1 when
		// there is none; hero 0 is never returned. Example: yongyou values 1,1,0,0 give 2.
		int a = -1;
		for (int i = 1; i < heroBean.Count; i++) 
		{
			if(heroBean[i].yongyou<1)
			{
				a = i;
				break;
			}
		}
		return a;
	}
}

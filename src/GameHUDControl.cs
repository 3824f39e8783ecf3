/*
 * Holds the in-level HUD state: goal counters, the selected hero, press flags for the jump and
 * attack buttons, and a shared System.Random. UI buttons call the public methods. setMubiao bumps
 * a counter and then asks gameUiScript to refresh the goal display, and the pause panel reads
 * those counters back. Hero switching updates icon scale, portrait, level text and HP bar. Scene
 * exits route to the lobby or the map depending on tutorial progress.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class GameHUDControl : MonoBehaviour {
    private static GameHUDControl _instance;

    public static GameHUDControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameHUDControl();
            }
            return _instance;
        }
    }

    public Transform parent;

    /// <summary>
    /// Created in init, so it is null until Start runs. choujiangScript draws all of its lottery
    /// picks from this one instance.
    /// </summary>
    public System.Random rand;

    public Camera mCamera;

    public int heroID;

    public Sprite[] attSprite;
    public Image att;

    //击杀数
    public int jishaNum = 0;
    //陷阱伤害
    public int xianjingshanghai = 0;
    //秘密区域
    public int mimiquyu = 0;
    //限时任务
    public int timeNum = 0;

    //死亡次数
    public int siwangNum = 0;
    //棒棒糖
    public int bangbangtangNum = 0;
    /// <summary>
    /// //技能面板
    /// </summary>
    public GameObject[] skill;//0=炸弹  1=格挡  2=基寺卡
    [Header("金币飞向的目标点")]
    public RectTransform coinFlyPoint;
	[Header("棒棒糖飞向的目标点")]
	public RectTransform bangbangtangFlyPoint;


    public GameObject button_Jump;
    public GameObject button_att;

    private static ScenarioDele dp;

    public void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start ()
	{
        init();
	}
	

	// Update is called once per frame
	void Update ()
	{
        // P plays a dialog-then-click guide on the jump button. Keypad1 and Keypad2 call
        // GameManager's setStudyChange(1) and setStudyChangeHuanYuan.
        if (Input.GetKeyDown(KeyCode.P)) 
        {
            //弹窗引导：（告诉玩家：如果按下跳跃键和cp键就能实现技能动作）↓
            ScenarioDele closeClickDele=new ScenarioDele(()=>
            {
                Debug.Log("跳跃完毕");
            });
            // The dialog's close callback opens the click guide on the jump button, whose own
            // callback only logs, so the two steps always run in this order.
            ScenarioDele closeDialogDele=new ScenarioDele(()=>
            {
                ScenarioManager._Instance.ShowClickScenario(button_Jump.transform,closeClickDele);
            });
            ScenarioManager._Instance.ShowDialogScenario(0,closeDialogDele);//y用场景1显示对话框
        }
		if (Input.GetKeyDown(KeyCode.Keypad1))
		{
            GameManager.Instance.setStudyChange(1);
		}
        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            GameManager.Instance.setStudyChangeHuanYuan();
        }
    }

    public void setAttImage(int id)
    {
        att.sprite = attSprite[id];
    }
    public void openSkill(int id)//0=炸弹  1=格挡  2=基寺卡
    {
        if (id == 0)//炸弹
        {
            skill[0].SetActive(true);
        }
        else
        {
            skill[id].SetActive(true);
        }
    }

    private void init()
    {
        rand = new System.Random();
        heroID = GameData.heroID;
        // Only the selected hero's icon is at full size; the change methods shrink the one being
        // left to 0.8.
        gameUiScript.Instance.heroIcon[heroID].rectTransform().localScale = Vector2.one;
        // Type 0 changes no counter and only refreshes the goal display once at start.
        setMubiao(0, 0);
    }

    public bool IsJumpButtonDown { get; set; }
    /// <summary>
    /// 跳跃按键
    /// </summary>
    public void jumpButtonDown()
    {
        // While the guide is shown, the press is ignored until guideProgress exceeds 1. Without
        // the guide it always registers.
        if (FrameworkInit.Instance.isShowGuide)
        {
            if (GameData.guideProgress > 1)
            {
                IsJumpButtonDown = true;
            }
        }
        else 
        {
            IsJumpButtonDown = true;
        }      
    }

    public void jumpButtonUp()
    {
        if (FrameworkInit.Instance.isShowGuide)
        {
            if (GameData.guideProgress > 1)
            {
                IsJumpButtonDown = false;
                // Releasing also clears InputManager's remembered press, under the same guide gate
                // as the press.
                InputManager.lastTimeJumpButtonDown = false;
            }
        }
        else
        {
            IsJumpButtonDown = false;
            InputManager.lastTimeJumpButtonDown = false;
        }       
    }

    //攻击按键
    public bool IsAttackButtonDown { get; set; }
    public void AttackButtonDown()
    {
        IsAttackButtonDown = true;

    }


    public void AttackButtonUp()
    {
        IsAttackButtonDown = false;
    }

    public void changePig(int index)
    {
        // Switching is refused while hero 4 reports isJuXiangZi.
        if (GameManager.CurPigController.HeroID == 4 && GameManager.CurPigController.isJuXiangZi())
        {
            return;
        }

        GameManager.Instance.SwitchHero(index);
    }


    public void changePigInfo(int index)//更换侏儒角色的信息
    {
        // If hero data is loaded and this hero is not owned (yongyou below 1), gift pack 1 + index
        // opens instead, e.g. index 2 opens pack 3.
        if (GameBean.heroBean != null && GameBean.heroBean[index].yongyou < 1)
        {
            Libao.Instance.openLibao(1 + index);
            return;
        }

        if (heroID == index)
        {
            return;
        }
        if (heroID != index)
        {
            gameUiScript.Instance.setXuanwo(index, false);
        }
        TalkingDataControl.OnPlayerUse(heroID);
        Music.Instance().playSound("UI_click");
        gameUiScript.Instance.heroIcon[heroID].rectTransform().localScale = new Vector2(0.8f, 0.8f);
        heroID = index;
        gameUiScript.Instance.heroIcon[index].rectTransform().localScale = Vector2.one;
        //更新heroHead
        gameUiScript.Instance.heroHead.sprite = loseScript.Instance.heroSprite[heroID];
        // lv is stored from zero, so level 0 shows as 1.
        gameUiScript.Instance.heroLvText.text = "等级 " + (GameBean.heroBean[heroID].lv + 1);
        gameUiScript.Instance.heroHpBg.fillAmount = GameData.Instance.heroObj.dataArray[heroID].Hpmax;
        // The fill is current-level HP over max-level HP, scaled by Hpmax. E.g. Hp 50 at this
        // level, 200 at the last level and Hpmax 0.8 give 0.2.
        gameUiScript.Instance.heroHpBg.fillAmount = ((float)GameData.Instance.heroObj.dataArray[heroID].Hp[GameBean.heroBean[heroID].lv] / 
            (float)GameData.Instance.heroObj.dataArray[heroID].Hp[GameData.Instance.heroObj.dataArray[heroID].Hp.Length-1])* GameData.Instance.heroObj.dataArray[heroID].Hpmax;
    }
    /// <summary>
    /// Same switch as changePigInfo without the ownership check, the setXuanwo call or the usage
    /// report. The HP bar is set straight to Hpmax.
    /// </summary>
    public void changePigInfo_Study(int index)//更换侏儒角色的信息（学习对话判断）
    {
        if (heroID == index)
        {
            return;
        }
        Music.Instance().playSound("UI_click");
        gameUiScript.Instance.heroIcon[heroID].rectTransform().localScale = new Vector2(0.8f, 0.8f);
        heroID = index;
        gameUiScript.Instance.heroIcon[index].rectTransform().localScale = Vector2.one;
        //更新heroHead    
        gameUiScript.Instance.heroHead.sprite = loseScript.Instance.heroSprite[heroID];
        gameUiScript.Instance.heroLvText.text = "等级 " + (GameBean.heroBean[heroID].lv + 1);
        gameUiScript.Instance.heroHpBg.fillAmount = GameData.Instance.heroObj.dataArray[heroID].Hpmax;

    }

    /// <summary>
    /// Performs the same steps as changePigInfo_Study.
    /// </summary>
    public void changePigInfo_fuHuo(int index)//学习模式更换角色
    {
        if (heroID == index)
        {
            return;
        }
        Music.Instance().playSound("UI_click");
        gameUiScript.Instance.heroIcon[heroID].rectTransform().localScale = new Vector2(0.8f, 0.8f);
        heroID = index;
        gameUiScript.Instance.heroIcon[index].rectTransform().localScale = Vector2.one;
        //更新heroHead    
        gameUiScript.Instance.heroHead.sprite = loseScript.Instance.heroSprite[heroID];
        gameUiScript.Instance.heroLvText.text = "等级 " + (GameBean.heroBean[heroID].lv + 1);
        gameUiScript.Instance.heroHpBg.fillAmount = GameData.Instance.heroObj.dataArray[heroID].Hpmax;
    }

    public void setMubiao(int type, int num)
    {
        // Types 1, 3, 4, 6 and 7 add num to their own counter. Type 2 adds to gameUiScript's score
        // and passes num to setFenshu. Types 0 and 5 change nothing. Every type, including
        // unlisted ones, still reaches setLevelMubiao.
        switch (type)
        {
            case 0:
                break;
            case 1:
                jishaNum += num;
                break;
            case 2:                
                gameUiScript.Instance.count += num;
                gameUiScript.Instance.setFenshu(num);
                break;
            case 3:
                xianjingshanghai += num;
                break;
            case 4:
                mimiquyu += num;
                break;
            case 5:
                break;
            case 6:
                siwangNum += num;
                break;
            case 7:
                bangbangtangNum += num;
                break;
        }
        gameUiScript.Instance.setLevelMubiao(type);
    }

    /// <summary>
	/// 跳转(0是退出，1是下一关)
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void backMap(int id)
	{
        Music.Instance().playSound("UI_click");
        // id matters only for this block: exiting level 0 before guideProgress 4 is refused with a
        // tip. Otherwise level 0 with guideProgress 100 goes to the lobby and every other case
        // goes to the map, followed by setStudyChangeBackMenu.
        if (id == 0 && GameData.guanID == 0 && GameData.guideProgress < 4)
        {
            MyTips.Instance.openTips("正在进行新手引导，无法退出游戏");
        }
        else 
        {
            if (GameData.guanID == 0 && GameData.guideProgress == 100)
            {
                LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
            }
            else
            {
                LoadLevel.loadLevel(LoadLevel.SceneName.MapHUD.ToString());
            }
            GameManager.Instance.setStudyChangeBackMenu();
        }
		
	}

	public void backLobby()
	{      
        Music.Instance().playSound("UI_click");
        LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
	}

    public void backLobbyUp()
    {
        Music.Instance().playSound("UI_click");
        LoadLevel.loadLevel(LoadLevel.SceneName.LobbyHUD.ToString());
    }
}

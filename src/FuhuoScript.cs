/*
 * Runs the revive popup. Opening pauses the level and pops the panel in. Closing shrinks the panel
 * and then either lets a revived run continue or, if the player declined while dead, shows the
 * lose screen. Buying a revive spends GameData.fuhuoPrice diamonds and grants bonus items.
 */
using UnityEngine;
using DG.Tweening;

public class FuhuoScript : MonoBehaviour {
    private static FuhuoScript _instance;

    public static FuhuoScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FuhuoScript();
            }
            return _instance;
        }
    }

    public GameObject fuhuoPanel;
    public Transform fuhuoObj;

    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenFuhuo()
    {
        LevelControl._Instance.isPause = true;
        fuhuoPanel.SetActive(true);
        fuhuoObj.localScale = Vector3.zero;
        fuhuoObj.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);
    }

    public void CloseFuhuo()
    {
        Music.Instance().playSound("UI_click");
        fuhuoObj.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(CloseFuhuo1);
    }

    private void CloseFuhuo1()
    {
        fuhuoPanel.SetActive(false);
        // Still being paused means the player closed without reviving. fuhuo clears isPause before
        // it calls CloseFuhuo, so a paid revive skips the lose check.
        if (LevelControl._Instance.isPause)
        {
            LevelControl._Instance.isPause = false;
            //嗝屁
            if(GameManager.CurPigController.IsAlive)
            {
                return;
            }
            loseScript.Instance.openLose();
        }
    }

    public void fuhuo()//点击花费钻石复活
    {  
        if (GameData.diamond >= GameData.fuhuoPrice)
        {
            LevelControl._Instance.isPause = false;
            Diamond.Instance.setDiamond(-GameData.fuhuoPrice);

            //赠送复活道具
            GameData.itemNum[(int)EConsumableType.Invincible] += 2;
            GameData.itemNum[(int)EConsumableType.SuperShield] += 2;
            MyTips.Instance.openTips("超级护盾+2" + "  " + "生命守护+2");
            // Diamond and item changes are written before the panel starts closing.
            SaveData.save();
            CloseFuhuo();
            gameUiScript.Instance.setItemNum();
            
            GameManager.Instance.Fuhuo();
            // Type 6 adjusts siwangNum, so -1 lowers the death count after a revive.
            GameHUDControl.Instance.setMubiao(6, -1);
        }
        else
        {
            GameData.openDiamond();
        }
    }
}

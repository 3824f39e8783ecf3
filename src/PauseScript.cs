/*
 * Drives the in-level pause panel. Opening pauses the level, pops the panel in and fills one row
 * per level goal with live progress from GameHUDControl and gameUiScript, showing a tick when a
 * goal is met. Closing shrinks the panel and clears the pause only when that tween completes. The
 * music and sound toggles mirror GameData flags at start and are handed to GameData when clicked.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PauseScript : MonoBehaviour {
    public GameObject pausePanel;
    public Transform pauseObj;
    public Toggle yinyue;
    public Toggle yinxiao;

    public GameObject[] xx;
    public Text[] renwuMubiao;
	// Use this for initialization
	void Start () {
        // A flag of 1 means on; any other value shows the toggle off.
        if (GameData.yinyue == 1)
        {
            yinyue.isOn = true;
        }
        else
        {
            yinyue.isOn = false;
        }
        if (GameData.yinxiao == 1)
        {
            yinxiao.isOn = true;
        }
        else
        {
            yinxiao.isOn = false;
        }
        // All goal ticks start hidden. OpenPause only turns them on, except for the trap and death
        // goals, which it can also turn off.
        for (int i = 0; i < xx.Length; i++)
        {
            xx[i].SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenPause()
    {
        LevelControl._Instance.isPause = true;
        // pauseObj starts at zero scale and bounces to full size over 0.3 seconds.
        pausePanel.SetActive(true);
        pauseObj.localScale = Vector3.zero;
        pauseObj.DOScale(1f, 0.3f).SetEase(Ease.OutBounce);
        // Rows follow the order of the current level's goal list, so renwuMubiao and xx need at
        // least as many entries as Mubiaotype.
        for (int i = 0; i < GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype.Length; i++)
        {
            // A negative target hides that goal's row.
            if (GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] > -1)
            {
                renwuMubiao[i].transform.parent.gameObject.SetActive(true);
                switch (GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype[i])
                {
                    case 0:
                        renwuMubiao[i].text = "通过本关";
                        break;
                    case 1:
                        // E.g. 3 kills against a target of 5 reads 3/5 and leaves the tick off; at
                        // 5 or more kills it turns on.
                        renwuMubiao[i].text = "击杀怪物数量" + GameHUDControl.Instance.jishaNum + "/" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] + "个";
                        if (GameHUDControl.Instance.jishaNum >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i])
                        {
                            xx[i].SetActive(true);
                        }
                        break;
                    case 2:
                        renwuMubiao[i].text = "得分达到" + gameUiScript.Instance.count + "/" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] + "以上";
                        if (gameUiScript.Instance.count >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i])
                        {
                            xx[i].SetActive(true);
                        }
                        break;
                    case 3:
                        renwuMubiao[i].text = "不被陷阱伤害";
                        // Met only while no trap damage has been counted.
                        if (GameHUDControl.Instance.xianjingshanghai < 1)
                        {
                            xx[i].SetActive(true);
                        }
                        else
                        {
                            xx[i].SetActive(false);
                        }
                        break;
                    case 4:                       
                        renwuMubiao[i].text = "探索秘密区域" + GameHUDControl.Instance.mimiquyu + "/" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i];
                        if (GameHUDControl.Instance.mimiquyu >= GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i])
                        {
                            xx[i].SetActive(true);
                        }
                        break;
                    case 5:
                        // The time goal and the collection goal show text only and never change
                        // their tick.
                        renwuMubiao[i].text = "限时" + GameHUDControl.Instance.timeNum + "/" + GameData.Instance.levelObj.dataArray[GameData.guanID].Time + "秒内通关";
                        break;
                    case 6:
                        renwuMubiao[i].text = "没有主角阵亡";
                        if (GameHUDControl.Instance.siwangNum < 1)       
                        {
                            xx[i].SetActive(true);
                        }
                        else
                        {
                            xx[i].SetActive(false);
                        }
                        break;
                    case 7:
                        renwuMubiao[i].text = "收集棒棒糖" + GameHUDControl.Instance.bangbangtangNum + "/" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] + "个";
                        break;
                }
            }
            else
            {
                renwuMubiao[i].transform.parent.gameObject.SetActive(false);
            }
        }
        
    }

    public void ClosePause()
    {
        Music.Instance().playSound("UI_click");
        pauseObj.DOScale(0f, 0.3f).SetEase(Ease.InBack).OnComplete(ClosePause1);
    }

    /// <summary>
    /// Runs after the shrink tween, so the level stays paused during the 0.3 second close
    /// animation.
    /// </summary>
    private void ClosePause1()
    {     
        LevelControl._Instance.isPause = false;
        pausePanel.SetActive(false);
    }

    public void setYinyue()
    {
        Music.Instance().playSound("UI_click");
        GameData.setYinyue(yinyue);
    }

    public void setYinxiao()
    {
        Music.Instance().playSound("UI_click");
        GameData.setYinxiao(yinxiao);
    }
}

/*
 * Runs the start screen. Start plays the menu music once per session, parks the bottom panel at y
 * -240 and schedules uiCome after 7 seconds. uiCome slides the panel up, may open the sign-in
 * panel, and shows the user agreement on the first run. enter requires the agreement toggle
 * yiyuedu, then either loads the guide level or plays a hero animation, slides the panel out and
 * loads the lobby 1.75 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartHUDControl : MonoBehaviour
{

    private static StartHUDControl _instance;
    public Transform parent;
    public GameObject bottomPanel;
    /// <summary>
    /// Set when enter starts the lobby transition and checked at enter's start, so repeated presses
    /// during the 1.75-second wait are ignored.
    /// </summary>
    private bool next;
    public GameObject obj1;
    public GameObject obj2;
    public GameObject[] pigs;
    /// <summary>
    /// Static, so it keeps its value when this scene loads again and bg_menu is not restarted.
    /// </summary>
    public static bool musicOpen;
    public GameObject zhuzuoquan;
    public GameObject xieyi;
    public GameObject yiyuedu;

    public static StartHUDControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new StartHUDControl();
            }
            return _instance;
        }
    }


    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    void Update()
    {
        if (Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                exit();
            }
        }
    }

    private void exit()
    {
        SdkControl._Instance.sdkExit();
    }

    private void init()
    {
        if (!musicOpen)
        {
            musicOpen = true;
            Music.Instance().playMusic("bg_menu");
        }
        next = false;
        bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -240);
        Invoke("uiCome", 7f);
    }

    void uiCome()
    {
        if (GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1)
        {
            qiandao.Instance.OpenQiandao();
        }
        bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(240, 0.3f).SetEase(Ease.OutBack);
        zhuzuoquan.SetActive(false);
        // oneGame is 0 only until the agreement has been shown once; incrementing and saving it
        // stops it appearing on later runs.
        if (GameData.oneGame == 0)
        {
            openXieyi(true);
            GameData.oneGame++;
            SaveData.saveOneGame();
        }
    }

    void uiOut()
    {
        bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-240, 0.3f).SetEase(Ease.OutBack);
    }

    public void openGengduoyouxi()
    {
        Music.Instance().playSound("UI_click");
        SdkControl._Instance.linkMoreGame();
    }

    public void enter()
    {
        if (next)
        {
            return;
        }
        if (!yiyuedu.activeSelf)
        {
			MyTips.Instance.openTips("请先同意用户协议");
            return;
        }
        // guideProgress 0 sends the player to the guide level; before that, every hero's yongyou
        // is set to 1.
        if (GameData.guideProgress == 0)
        {
            for (int a = 0; a < GameBean.heroBean.Count; a++)
            {
                GameBean.heroBean[a].yongyou = 1;
            }
            LoadLevel.loadLevel("Level_0_00");
        }
        else
        {
            Music.Instance().playSound("UI_click");
            next = true;
            obj1.SetActive(false);
            obj2.SetActive(true);
            // Indexed by GameData.heroID, so pigs needs an entry for every hero id.
            pigs[GameData.heroID].SetActive(true);
            uiOut();
            Invoke("GoToLobby", 1.75f);
        }
    }

    public void GoToLobby()
    {
        LoadLevel.loadNewLevel(LoadLevel.SceneName.LobbyHUD.ToString());
    }

    public void openXieyi(bool show)
    {
        xieyi.SetActive(show);
    }

    public void setYiyuedu()
    {
        if (yiyuedu.activeSelf)
        {
            yiyuedu.SetActive(false);
        }
        else
        {
            yiyuedu.SetActive(true);
        }
    }

    public void linkMoreGame()
    {
        if (Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            SdkControl._Instance.linkMoreGame();
        }
    }
}

/*
 * Drives the level-info popup. OpenLevelPanel records the chosen level in GameData.guanID and pops
 * the window in with a DOTween scale. initLevelInfo then fills it from the GameData item counts
 * and prices, the hero offered by GameBean.getBuyHeroID, and the level's goal and reward rows.
 * buyItem spends diamonds on five-packs of the two consumables or starts hero billing, then saves.
 * Closing runs in two steps, so the panel is deactivated only after the shrink animation
 * completes.
 */
using UnityEngine;
using DG.Tweening;

public class LevelScript : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the scene's component and returned by Instance, so callers such as OpenLevel
    /// reach this panel without a scene reference.
    /// </summary>
    private static LevelScript _instance;
    public GameObject levelInfoPanel;
    public Transform levelInfoObj;//关卡信息窗口
    /// <summary>
    /// item[2] is the hero slot that initLevelInfo shows or hides; item[0] and item[1] are
    /// repositioned so the row stays centred either way.
    /// </summary>
    public GameObject[] item;//信息窗口条目
    public Sprite[] heroSprite;
    public Sprite[] heroNameSprite;
    public UnityEngine.UI.Image heroImage;
    public UnityEngine.UI.Image heroName;

    public UnityEngine.UI.Text guanqia_num;//关卡标题
    /// <summary>
    /// The indices are crossed: label 0 shows GameData.itemNum[1] and label 1 shows itemNum[0].
    /// price_num follows the same crossing for itemPrice, and buyItem keeps it, with id 0 buying
    /// itemNum[1].
    /// </summary>
    public UnityEngine.UI.Text[] yongyoutitle_num;
    public UnityEngine.UI.Text[] price_num;//物品价格

    public GameObject buy;//购买按钮
    public GameObject shengji;//升级按钮


    /// <summary>
    /// Cached by initLevelInfo from GameBean.getBuyHeroID; buyItem(2) reads it, so it only holds a
    /// meaningful value after the panel has been opened.
    /// </summary>
    private int heroID;
    public GameObject shou;

    public UnityEngine.UI.Text[] renwuMubiao;//任务目标

    public Sprite[] jiangliSprite;
    public UnityEngine.UI.Image[] jiangliImage;
    public UnityEngine.UI.Text[] jiangliNum;

    /// <summary>
    /// True from OpenLevelPanel until the close tween's completion callback clears it.
    /// </summary>
    public bool open;
    /// <summary>
    /// Chooses buyItem(2)'s branch: false starts billing for heroID, and true calls
    /// MapHUDControl.Instance.backUp instead. Nothing in this class sets it.
    /// </summary>
    public bool buyHero;
    public GameObject tilitexiao;

    public static LevelScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LevelScript();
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
        // The check runs once, at Start: shou is shown when either kaiguan_moni_17 or
        // kaiguan_moni_18 equals 1.
        if (GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1)
		{
            shou.SetActive(true);
        }
        else
        {
            shou.SetActive(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenLevelPanel(int id)
    {
        open = true;
        // Stored before initLevelInfo because that method, and the level's Treasure objects, index
        // level data by GameData.guanID.
        GameData.guanID = id;
        levelInfoPanel.SetActive(true);
        // A close tween still running is killed, so it cannot hide the panel just opened; starting
        // from zero scale makes each opening pop in.
        levelInfoObj.DOKill();
        levelInfoObj.localScale = Vector3.zero;
        levelInfoObj.DOScale(1, 0.3f).SetEase(Ease.InOutSine);
        initLevelInfo();
    }

    public void CloseLevelPanel()
    {
        Music.Instance().playSound("UI_click");
        // The panel stays active while it shrinks; CloseLevelPanel1 runs from OnComplete to clear
        // open and deactivate it.
        levelInfoObj.DOScale(0, 0.3f).SetEase(Ease.InOutBack).OnComplete(CloseLevelPanel1);

    }

    private void CloseLevelPanel1()
    {
        open = false;
        levelInfoPanel.SetActive(false);
    }

    private void initLevelInfo()
    {
        yongyoutitle_num[0].text = "已拥有" + GameData.itemNum[1] + "个";
        yongyoutitle_num[1].text = "已拥有" + GameData.itemNum[0] + "个";
        price_num[0].text = "" + GameData.itemPrice[1];
        price_num[1].text = "" + GameData.itemPrice[0];
        heroID=GameBean.getBuyHeroID();
        // A negative heroID means there is no hero to offer, and kaiguan_12 == 0 also hides the
        // hero slot; the two remaining items then sit at x = -75 and 75. Otherwise three slots sit
        // at -150, 0 and 150, and heroID indexes both sprite arrays, so it must be below their
        // lengths.
        if (heroID < 0 || GameData.kaiguan_12==0)
        {
            item[2].SetActive(false);
            item[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-75,3);
            item[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(75,3);
        }
        else
        {
            item[2].SetActive(true);
            item[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-150, 3);
            item[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0,3);
            item[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(150,3);
            heroName.sprite = heroNameSprite[heroID];
            heroImage.sprite = heroSprite[heroID];
            price_num[2].color = GameData.getColor();
            // Each time a hero is offered, the buy button is shown and shengji is hidden.
            setBuyButton(0);
        }

        // guanID is zero-based, so the title shows it plus one; for example, guanID 4 is titled as
        // level 5.
        guanqia_num.text = "第" + (GameData.guanID + 1) + "关";
        // There is one row per entry in the level's Mubiaotype, so renwuMubiao, jiangliImage and
        // jiangliNum need at least that many elements. A Mubiaonum below zero hides the row's
        // parent. A kept row gets the reward sprite chosen by Jianglitype and the Jianglinum
        // count.
        for (int i = 0; i < GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype.Length; i++)
        {
            if (GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] > -1)
            {
                renwuMubiao[i].transform.parent.gameObject.SetActive(true);
                jiangliImage[i].sprite = jiangliSprite[GameData.Instance.levelObj.dataArray[GameData.guanID].Jianglitype[i]];
                jiangliNum[i].text = "" + GameData.Instance.levelObj.dataArray[GameData.guanID].Jianglinum[i];
                // Goal types 0 to 7 set the text. Types 1, 2, 4 and 7 append Mubiaonum, and type 5
                // appends the level's Time instead. Any other type leaves the label holding
                // whatever text it had from an earlier opening.
                switch (GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaotype[i])
                {
                    case 0:
                        renwuMubiao[i].text = "通过本关";
                        break;
                    case 1:
                        renwuMubiao[i].text = "击杀怪物数量"+GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i]+"个";
                        break;
                    case 2:
                        renwuMubiao[i].text = "得分到达" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] + "以上";
                        break;
                    case 3:
                        renwuMubiao[i].text = "不被陷阱伤害";
                        break;
                    case 4:
                        renwuMubiao[i].text = "探索秘密区域" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i];
                        break;
                    case 5:
                        renwuMubiao[i].text = "限时"+GameData.Instance.levelObj.dataArray[GameData.guanID].Time+"秒内通关";
                        break;
                    case 6:
                        renwuMubiao[i].text = "没有主角阵亡";
                        break;
                    case 7:
                        renwuMubiao[i].text = "收集棒棒糖" + GameData.Instance.levelObj.dataArray[GameData.guanID].Mubiaonum[i] + "个" ;
                        break;
                }
            }
            else
            {
                renwuMubiao[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void buyItem(int id)
    {
        Music.Instance().playSound("UI_click");
        // Ids 0 and 1 add five of itemNum[1] and itemNum[0] respectively, passing the negated
        // price to setDiamond; with 30 as the price, setDiamond receives -30. With too few
        // diamonds, only GameData.openDiamond runs. setRenwu(6, 1) is called only after a
        // successful purchase.
        switch (id)
        {
            case 0:
                if (GameData.diamond >= GameData.itemPrice[1])
                {
                    Diamond.Instance.setDiamond(-GameData.itemPrice[1]);
                    GameData.itemNum[1] +=5;
                    // The label is refreshed here because initLevelInfo runs only when the panel
                    // opens.
                    yongyoutitle_num[0].text = "已拥有" + GameData.itemNum[1] + "个";
                    MyTips.Instance.openTips("超级护盾+5");
                    GameData.Instance.setRenwu(6, 1);
                }
                else
                {
                    GameData.openDiamond();
                }
                break;
            case 1:
                if (GameData.diamond >= GameData.itemPrice[0])
                {
                    Diamond.Instance.setDiamond(-GameData.itemPrice[0]);
                    GameData.itemNum[0] += 5;
                    yongyoutitle_num[1].text = "已拥有" + GameData.itemNum[0] + "个";
                    MyTips.Instance.openTips("生命守护+5");
                    GameData.Instance.setRenwu(6, 1);
                }
                else
                {
                    GameData.openDiamond();
                }
                break;
            case 2:
                if (!buyHero)
                {
                    // Heroes 2 and 3 use their own billing ids; the rest map to 7 + heroID, as in
                    // heroxiangqing.buyHero.
                    if (heroID == 2)
                    {
                        SdkControl.onBilling(16);
                    }
                    else if (heroID == 3)
                    {
                        SdkControl.onBilling(9);
                    }
                    else
                    {
                        SdkControl.onBilling(heroID+7);
                    }
                }
                else
                {
                    MapHUDControl.Instance.backUp();
                }
                break;
        }
        // Saves after every id, even when no purchase was made.
        SaveData.save();
    }

    /// <summary>
    /// Any id other than 0 shows shengji in place of buy.
    /// </summary>
    public void setBuyButton(int id)
    {
        if (id == 0)
        {
            buy.SetActive(true);
            shengji.SetActive(false);
        }
        else
        {
            buy.SetActive(false);
            shengji.SetActive(true);
        }
    }
}

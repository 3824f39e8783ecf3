/*
 * Runs a seven-slot sign-in panel. Start restarts the cycle once GameData.qiandaoNum reaches 7,
 * binds each qiandaoItem slot to its child images and text, and paints it as claimed, claimable or
 * locked from qiandaoNum and jinriqiandao. lingqu grants the reward for slot qiandaoNum from the
 * qiandaoObj table, advances the count and saves. quanbulingqu starts billing request 14, and
 * quanbulingquOK grants all seven rewards at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class qiandao : MonoBehaviour
{
    private static qiandao _instance;
    public GameObject qiandaoPanel;
    public Transform qiandaoObj;
    public Sprite[] qiandaoIconType;
    public Sprite[] qiandaoBgType;
    public GameObject[] qiandaoItem;
    /// <summary>
    /// These arrays are filled by initQiandao from each slot's children, so lingqu relies on Start
    /// having run first.
    /// </summary>
    private Image[] qiandaoBg = new Image[7];
    private Image[] qiandaoIcon = new Image[7];
    private Text[] qiandaoNum = new Text[7];
    private Image[] qiandaoYilingqu = new Image[7];
    private GameObject[] qiandaoLingqu = new GameObject[7];

    public static qiandao Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new qiandao();
            }
            return _instance;
        }
    }


    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization; MyHttp.GetCS draws the slots again when a new day renews the claim.
    public void Start()
    {
        // After all seven slots are claimed, oneTime is cleared and saved and the count returns to
        // 0, so a new cycle begins.
        if (GameData.qiandaoNum >= 7)
        {
            GameData.oneTime = null;
            SaveData.saveOneTime();
            GameData.qiandaoNum = 0;
            SaveData.save();
        }
        for (int a = 0; a < 7; a++)
        {
            initQiandao(a);
            // With qiandaoNum 2 and jinriqiandao 0, slots 0 and 1 show the claimed mark, slot 2
            // shows the claim button, and slots 3 to 6 get the locked background. With
            // jinriqiandao 1, slot 2 is painted like 3 to 6.
            if (a < GameData.qiandaoNum)
            {
                qiandaoBg[a].sprite = qiandaoBgType[1];
                qiandaoYilingqu[a].gameObject.SetActive(true);
                qiandaoLingqu[a].SetActive(false);
            }
            else if (a == GameData.qiandaoNum && GameData.jinriqiandao<1)
            {
                qiandaoBg[a].sprite = qiandaoBgType[1];
                qiandaoYilingqu[a].gameObject.SetActive(false);
                qiandaoLingqu[a].SetActive(true);
            }
            else
            {
                qiandaoBg[a].sprite = qiandaoBgType[0];
                qiandaoYilingqu[a].gameObject.SetActive(false);
                qiandaoLingqu[a].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OpenQiandao()
    {
        qiandaoPanel.SetActive(true);
        qiandaoObj.localScale = Vector3.zero;
        qiandaoObj.DOScale(1, 0.3f).SetEase(Ease.InOutSine);
    }

    public void CloseQiandao()
    {
        Music.Instance().playSound("UI_click");
        qiandaoObj.DOScale(0, 0.3f).SetEase(Ease.InOutBack).OnComplete(CloseQiandao1);

    }

    private void CloseQiandao1()
    {
        qiandaoPanel.SetActive(false);
    }

    /// <summary>
    /// Each slot's children must be in a fixed order: 1 icon, 2 count text, 3 claimed mark, 4 claim
    /// button. Child 0 is not read. The icon comes from qiandaoIconType, indexed by the table row's
    /// Type.
    /// </summary>
    public void initQiandao(int id)
    {
        qiandaoBg[id] = qiandaoItem[id].GetComponent<Image>();
        qiandaoIcon[id] = qiandaoItem[id].transform.GetChild(1).GetComponent<Image>();
        qiandaoNum[id] = qiandaoItem[id].transform.GetChild(2).GetComponent<Text>();
        qiandaoYilingqu[id] = qiandaoItem[id].transform.GetChild(3).GetComponent<Image>();
        qiandaoLingqu[id] = qiandaoItem[id].transform.GetChild(4).gameObject;
        qiandaoIcon[id].sprite = qiandaoIconType[GameData.Instance.qiandaoObj.dataArray[id].Type];
        qiandaoNum[id].text = "x" + GameData.Instance.qiandaoObj.dataArray[id].Num;

    }

    public void lingqu()
    {
        // jinriqiandao above 0 means today's reward is already taken; a successful claim sets it
        // to 1.
        if (GameData.jinriqiandao > 0)
        {
            MyTips.Instance.openTips("今日已领取");
            return;
        }
        // Keeps qiandaoNum inside the seven slots; at 7 the call does nothing.
        if (GameData.qiandaoNum < 7)
        {
            Music.Instance().playSound("UI_click");
            qiandaoBg[GameData.qiandaoNum].sprite = qiandaoBgType[1];
            qiandaoYilingqu[GameData.qiandaoNum].gameObject.SetActive(true);

            // Reward types are 0 gold, 1 diamonds, 2 added to itemNum[0] and 3 added to
            // itemNum[1]. Any other type grants nothing but still uses up the day.
            switch (GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Type)
            {
                case 0:
                    Gold.Instance.setGold(GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    MyTips.Instance.openTips("金币+" + GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    break;
                case 1:
                    Diamond.Instance.setDiamond(GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    MyTips.Instance.openTips("钻石+" + GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    break;
                case 2:
                    GameData.itemNum[0] += GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num;
                    MyTips.Instance.openTips("生命守护+" + GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    break;
                case 3:
                    GameData.itemNum[1] += GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num;
                    MyTips.Instance.openTips("超级护盾+" + GameData.Instance.qiandaoObj.dataArray[GameData.qiandaoNum].Num);
                    break;
            }
            qiandaoBg[GameData.qiandaoNum].sprite = qiandaoBgType[1];
            qiandaoYilingqu[GameData.qiandaoNum].gameObject.SetActive(true);
            qiandaoLingqu[GameData.qiandaoNum].SetActive(false);
            // Advancing the count and setting jinriqiandao together lock further claims for the
            // day; both are saved along with the claim time.
            GameData.qiandaoNum++;
            GameData.jinriqiandao = 1;
            SaveData.save();
            SaveData.saveQiandaoTime();
        }

    }

    public void quanbulingqu()
    {
        SdkControl.onBilling(14);
    }

    /// <summary>
    /// Grants all seven table rows, including ones already claimed, and leaves qiandaoNum and
    /// jinriqiandao unchanged. It then closes through CloseQiandao, which also plays the click
    /// sound.
    /// </summary>
    public void quanbulingquOK()
    {
        Music.Instance().playSound("UI_reward");
        for (int a = 0; a < 7; a++)
        {
            switch (GameData.Instance.qiandaoObj.dataArray[a].Type)
            {
                case 0:
                    Gold.Instance.setGold(GameData.Instance.qiandaoObj.dataArray[a].Num);
                    break;
                case 1:
                    Diamond.Instance.setDiamond(GameData.Instance.qiandaoObj.dataArray[a].Num);
                    break;
                case 2:
                    GameData.itemNum[0] += GameData.Instance.qiandaoObj.dataArray[a].Num;
                    break;
                case 3:
                    GameData.itemNum[1] += GameData.Instance.qiandaoObj.dataArray[a].Num;
                    break;
            }
        }
        SaveData.save();
        MyTips.Instance.openTips("购买成功");
        CloseQiandao();
    }
}

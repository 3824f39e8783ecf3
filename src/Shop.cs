/*
 * Runs a shop popup with libao, gold and diamond panels switched by three toggles, plus a separate
 * tili purchase popup. openShop shows a panel or, for id 2, prices the next tili purchase and
 * bounces that popup in; closeShop hides everything, after a shrink tween when closing the tili
 * popup. Purchases go to SdkControl.onBilling, and buyGoldOK and buyDiamondOK credit amounts from
 * GameData tables and save. buyTiliPrice is written by openShop and after each purchase and read
 * by buyTili, while isShowBuyTili gates the spinning guang image in Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Shop : MonoBehaviour
{
    public Transform parent;
    public GameObject shopPlane;
    public Toggle[] button;
    public GameObject libaoPlane;
    public GameObject goldPlane;
    public GameObject diamondPlane;

    private bool isShowBuyTili = false;
    public GameObject tiliPlane;
    public Transform tiliObj;
    public Image guang;
    /// <summary>
    /// Angle in degrees for guang, raised by 1 each frame while the tili popup is open and never
    /// reset, so the spin resumes where it stopped and its speed follows the frame rate.
    /// </summary>
    private int dushu = 0;
    public Text buyTiliPriceText;
    public Text buyTiliCishuText;
    private int buyTiliCishuMax = 20;
    public int buyTiliPrice;

    void Update()
    {
        if (isShowBuyTili)
        {
            guang.transform.rotation = Quaternion.Euler(new Vector3(0, 0, dushu));
            dushu += 1;
        }
    }


    #region 实例化
    private static Shop _instance;
    public static Shop Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Shop();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    public void openShop(int id)
    {
        // Tab ids: 0 shows goldPlane with toggle 1, 1 shows diamondPlane with toggle 2, and 3
        // shows libaoPlane with toggle 0; id 2 opens only the tili popup, and other ids do
        // nothing. Panels are switched off only by closeShop1.
        if (id == 0)
        {
            shopPlane.SetActive(true);
            goldPlane.SetActive(true);
            button[0].isOn = false;
            button[2].isOn = false;
            button[1].isOn = true;
        }
        else if (id == 1)
        {
            shopPlane.SetActive(true);
            diamondPlane.SetActive(true);
            button[0].isOn = false;
            button[1].isOn = false;
            button[2].isOn = true;
        }
        else if (id == 2)
        {
            isShowBuyTili = true;

            // Price grows by 20 per purchase already made: 0 purchases cost 200, 3 cost 260, and
            // 19 cost 580.
            buyTiliPrice = 200 + GameData.buyTiliCishu * 20;
            buyTiliPriceText.text = buyTiliPrice + string.Empty;
            buyTiliCishuText.text = "（" + GameData.buyTiliCishu + "/" + buyTiliCishuMax + "）";

            tiliPlane.SetActive(true);
            // A close tween still running is killed, so it cannot hide the popup just opened; the
            // bounce tween always plays from scale zero.
            tiliObj.DOKill();
            tiliObj.localScale = Vector3.zero;
            tiliObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
        }
        else if (id == 3)
        {
            shopPlane.SetActive(true);
            libaoPlane.SetActive(true);
            button[1].isOn = false;
            button[2].isOn = false;
            button[0].isOn = true;
        }

    }

    public void openLibao(int id)
    {
        // Maps the libao button id to a billing number (0 to 6, 1 to 2, 2 to 12, 3 to 13); other
        // ids do nothing, and 3 bills only while GameData.xinshoulibao is 0.
        switch (id)
        {
            case 0:
                SdkControl.onBilling(6);
                break;
            case 1:
                SdkControl.onBilling(2);
                break;
            case 2:
                SdkControl.onBilling(12);
                break;
            case 3:
                if (GameData.xinshoulibao == 0)
                {
                    SdkControl.onBilling(13);
                }
                else
                {
                    MyTips.Instance.openTips(parent, "未开启");
                }
                break;
        }
    }

    public void closeShop(int id)
    {
        Music.Instance().playSound("UI_click");

        if (id == 2)
        {
            // closeShop1 runs on tween completion, so the popup shrinks to scale 0 before the
            // panels are hidden.
            tiliObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeShop1);
        }
        else
        {
            closeShop1();
        }
    }

    void closeShop1()
    {
        shopPlane.SetActive(false);
        libaoPlane.SetActive(false);
        goldPlane.SetActive(false);
        diamondPlane.SetActive(false);

        tiliPlane.SetActive(false);
        isShowBuyTili = false;
    }

    public void buyGold(int id)
    {
        Music.Instance().playSound("UI_click");

        SdkControl.onBilling(id);
    }
    public void buyDiamond(int id)
    {
        Music.Instance().playSound("UI_click");

        // Billing number is id plus 4, so id 1 bills number 5.
        SdkControl.onBilling(id + 4);
    }

    public void buyTili()
    {
        Music.Instance().playSound("UI_click");

        // Checks run in order: tili below 30, purchases below the cap, then enough diamonds; the
        // first failing check picks the tip, except that a diamond shortfall with
        // GameData.kaiguan_3 equal to 1 opens Libao.Instance.openLibao(1).
        if (GameData.tili < 30)
        {
            if (GameData.buyTiliCishu < buyTiliCishuMax)
            {
                if (GameData.diamond >= buyTiliPrice)
                {
                    Diamond.Instance.setDiamond(-buyTiliPrice);
                    // setTili clamps at 30, so buying at tili 25 yields 30, not 45.
                    Tili.Instance.setTili(20);
                    GameData.buyTiliCishu++;

                    // Recomputed after the counter rises so the popup shows the next price, e.g.
                    // 200 becomes 220 after the first purchase.
                    buyTiliPrice = 200 + GameData.buyTiliCishu * 20;
                    buyTiliPriceText.text = buyTiliPrice + string.Empty;
                    buyTiliCishuText.text = "（" + GameData.buyTiliCishu + "/" + buyTiliCishuMax + "）";

                    SaveData.save();

                    MyTips.Instance.openTips(parent, "体力+20");
                }
                else
                {
                    if (GameData.kaiguan_3 == 1)
                    {
                        Libao.Instance.openLibao(1);
                    }
                    else
                    {
                        MyTips.Instance.openTips(parent, "钻石不足！");
                    }
                }
            }
            else
            {
                MyTips.Instance.openTips(parent, "今日购买次数已达上限");
            }
        }
        else
        {
            MyTips.Instance.openTips(parent, "体力已满，无需购买");
        }
    }


    public void buyGoldOK(int id)
    {
        Gold.Instance.setGold(GameData.Instance.goldObj.dataArray[id].Num);
        MyTips.Instance.openTips(parent, "金币+" + GameData.Instance.goldObj.dataArray[id].Num);

        // Only when GameHUDControl.Instance exists, id is 3 and qiangjinbiScript is open: that
        // panel is closed and its goldNum is credited on top of the pack.
        if (GameHUDControl.Instance != null)
        {
            if (id == 3 && qiangjinbiScript.Instance.open)
            {
                qiangjinbiScript.Instance.closeGold();
                Gold.Instance.setGold(qiangjinbiScript.Instance.goldNum);
                MyTips.Instance.openTips(parent, "金币+" + qiangjinbiScript.Instance.goldNum);
            }
        }

        SaveData.save();
    }
    public void buyDiamondOK(int id)
    {
        Diamond.Instance.setDiamond(GameData.Instance.diamondObj.dataArray[id].Num);
        MyTips.Instance.openTips(parent, "钻石+" + GameData.Instance.diamondObj.dataArray[id].Num);
        SaveData.save();
    }
}

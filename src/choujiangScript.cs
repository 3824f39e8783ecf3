/*
 * Runs the end-of-level card lottery. Opening pauses the level, and after two seconds of shuffling
 * the player can pick one of six cards. The pick is drawn from the first table and granted at
 * once, one other card may become an unowned hero from the second table, and the rest take values
 * from the third table. The cards are then revealed in two timed stages. Billing item 14 offers
 * every card except the pick, and closing goes on to the win screen. Each slot's reward type and
 * amount live in zhongjiangType and zhongjiangNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class choujiangScript : MonoBehaviour {
    private static choujiangScript _instance;

    public Sprite[] choujiangIconSprite;
    public Sprite[] buySprite;

    public GameObject choujiangPanel;
    public GameObject close;
    public GameObject xuanze;
    public GameObject buy;
    public GameObject shou;
    public Text price;

    public GameObject xipai;
    public GameObject[] huangsefanpai;
    public GameObject[] lansefanpai;

    public Image[] choujiangIcon;
    public Text[] choujiangNum;

    private int choujiangID1;
    private int choujiangID2;

    private int[] zhongjiangType;
    private int[] zhongjiangNum;

    private int xuanzhuan;

    private bool xipaiEnd;

    public bool open;

    public static choujiangScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new choujiangScript();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }

	// Use this for initialization
	void Start () {
        zhongjiangType = new int[6];
        zhongjiangNum = new int[6];
        close.SetActive(false);
        buy.SetActive(false);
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

    public void openChoujiang()
    {
        LevelControl._Instance.isPause = true;
        open = true;
        if (GameData.kaiguan_1 == 1)
        {
            buy.GetComponent<Image>().sprite = buySprite[0];
        }
        else 
        {
            buy.GetComponent<Image>().sprite = buySprite[1];
        }
        // Picks are refused until setEnd sets xipaiEnd two seconds later.
        Invoke("setEnd", 2f);
        // -1 marks that no pick has been made yet, which choujiang checks before accepting one.
        choujiangID1 = -1;
        choujiangID2 = -1;
        xuanzhuan = -1;
        choujiangPanel.SetActive(true);
    }

    public void closeChoujiang()
    {
        Music.Instance().playSound("UI_click");
        choujiangPanel.SetActive(false);
        winScript.Instance.openWin();
    }
    public void choujiang(int id)
    {
        // Only the first click after the shuffle counts; once choujiangID1 is set, further clicks
        // are ignored.
        if (xipaiEnd && choujiangID1 < 0)
        {
            choujiangID1 = id;
            huangsefanpai[id].SetActive(true);
            xipai.transform.GetChild(id).gameObject.SetActive(false);
            Invoke("openAll", 1f);
            // The picked card is drawn with type 0, which also grants its reward immediately.
            randItem(0, id);
            // Rerolls until the second card differs from the pick; each try succeeds with
            // probability 5/6.
            while (true)
            {
                choujiangID2 = GameHUDControl.Instance.rand.Next(0, 6);
                if (choujiangID2 != choujiangID1)
                {
                    break;
                }
            }
            // If randItem finds no unowned hero within 20 tries, it sets choujiangID2 to -1, and
            // the loop below then fills that slot with a value card as well.
            randItem(1, choujiangID2);
            for (int i = 0; i < 6; i++)
            {
                if (i != choujiangID1 && i != choujiangID2)
                {
                    randItem(2, i);
                }
            }
        }
    }

    private void openAll()
    {
        // Shows the picked card's icon first. The blue card backs for the other slots appear now,
        // and their icons a second later in openAllItem.
        setChoujiangItemSprite(0, choujiangID1);
        for (int i = 0; i < lansefanpai.Length; i++)
        {
            if (i != choujiangID1)
            {
                lansefanpai[i].SetActive(true);
                xipai.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        Invoke("openAllItem", 1f);
    }

    private void openAllItem()
    {
        for (int i = 0; i < 6; i++)
        {
            if (i != choujiangID1)
            {
                setChoujiangItemSprite(1, i);
            }
        }
        // Close and buy appear only after every card is shown.
        xuanze.SetActive(false);
        close.SetActive(true);
        price.color = GameData.getColor();
        buy.SetActive(true);
    }

    public void buyAll()
    {
        SdkControl.onBilling(14);
    }

    public void buyAllOK()
    {
        Music.Instance().playSound("UI_reward");
        // Grants every card except the pick, which randItem has already granted. Hero cards 5–8
        // mark heroBean[type - 4] as owned and ignore the amount.
        for (int i = 0; i < 6; i++)
        {
            if (i != choujiangID1)
            {
                switch (zhongjiangType[i])
                {
                    case 0:
                        Gold.Instance.setGold(zhongjiangNum[i]);
                        break;
                    case 1:
                        Diamond.Instance.setDiamond(zhongjiangNum[i]);
                        break;
                    case 2:
                        Tili.Instance.setTili(zhongjiangNum[i]);
                        break;
                    case 3:
                        GameData.itemNum[(int)EConsumableType.SuperShield] += zhongjiangNum[i];
                        break;
                    case 4:
                        GameData.itemNum[(int)EConsumableType.Invincible] += zhongjiangNum[i];
                        break;
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        GameBean.heroBean[zhongjiangType[i] - 4].yongyou = 1;
                        break;
                }
            }
        }
        MyTips.Instance.openTips("奖励已全部获取");
        SaveData.save();
        closeChoujiang();
    }

    private void setEnd()
    {
        xipaiEnd = true;
    }

    private void randItem(int type, int id)//0第一抽  1第二抽   2飞数值的
    {
        choujiang1Data[] data1 = GameData.Instance.choujiang1Obj.dataArray;
        choujiang2Data[] data2 = GameData.Instance.choujiang2Obj.dataArray;
        choujiang3Data[] data3 = GameData.Instance.choujiang3Obj.dataArray;
        //0.金币   1钻石   2.体力   3超级护盾   4生命守护
        if (type == 0)//第一抽
        {
            int t = GameHUDControl.Instance.rand.Next(0, data1.Length);
            // Levels are grouped in twelves: guanID 0–11 uses column 0, 12–23 uses column 1, and
            // anything higher uses column 2. E.g. guanID 14 draws Random.Next(Num1[1], Num2[1]),
            // which excludes Num2[1] itself.
            switch (GameData.guanID / 12)
            {
                case 0://熔岩
                    zhongjiangType[id] = data1[t].Id;
                    zhongjiangNum[id] = GameHUDControl.Instance.rand.Next(data1[t].Num1[0], data1[t].Num2[0]);
                    break;
                case 1://冰川
                    zhongjiangType[id] = data1[t].Id;
                    zhongjiangNum[id] = GameHUDControl.Instance.rand.Next(data1[t].Num1[1], data1[t].Num2[1]);
                    break;
                default://天空堡垒
                    zhongjiangType[id] = data1[t].Id;
                    zhongjiangNum[id] = GameHUDControl.Instance.rand.Next(data1[t].Num1[2], data1[t].Num2[2]);
                    break;
            }
            // Only the first pick is granted here; types outside 0–4 are recorded but grant
            // nothing.
            switch (zhongjiangType[id])
            {
                case 0:
                    Gold.Instance.setGold(zhongjiangNum[id]);
                    MyTips.Instance.openTips("金币" + zhongjiangNum[id]);
                    break;
                case 1:
                    Diamond.Instance.setDiamond(zhongjiangNum[id]);
                    MyTips.Instance.openTips("钻石" + zhongjiangNum[id]);
                    break;
                case 2:
                    Tili.Instance.setTili(zhongjiangNum[id]);
                    MyTips.Instance.openTips("体力" + zhongjiangNum[id]);
                    break;
                case 3:
                    GameData.itemNum[(int)EConsumableType.SuperShield] += zhongjiangNum[id];
                    MyTips.Instance.openTips("超级护盾" + zhongjiangNum[id]);
                    break;
                case 4:
                    GameData.itemNum[(int)EConsumableType.Invincible] += zhongjiangNum[id];
                    MyTips.Instance.openTips("生命守护" + zhongjiangNum[id]);
                    break;
            }
        }
        else if (type == 1)//第二抽
        {
            // Keeps drawing until it hits a hero reward 5–8 whose hero (heroBean index Id - 4,
            // e.g. Id 7 gives index 3) is not yet owned; any other Id counts as a miss. After 20
            // misses it gives up and clears choujiangID2.
            int count = 0;
            int t = 0;
            while (true)
            {
                bool conti = true;
                count++;
                t = GameHUDControl.Instance.rand.Next(0, data2.Length);
                switch (data2[t].Id)
                {
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                        if (GameBean.heroBean[data2[t].Id - 4].yongyou < 1)
                        {
                            conti = false;
                        }
                        break;
                }
                if (!conti)
                {
                    zhongjiangType[id] = data2[t].Id;
                    zhongjiangNum[id] = 1;
                    // xuanzhuan remembers which slot holds the hero card.
                    xuanzhuan = id;
                    break;
                }
                else
                {
                    if (count >= 20)
                    {
                        choujiangID2 = -1;
                        break;
                    }
                }
            }
        }
        else//飞的数值
        {
            int t = 0;

            t = GameHUDControl.Instance.rand.Next(0, data3.Length);
            // Third-table cards use the table's fixed amount, not a random range.
            zhongjiangType[id] = data3[t].Id;
            zhongjiangNum[id] = data3[t].Num;
        }
    }

    //type 0金色，1蓝色，2飞的
    private void setChoujiangItemSprite(int type, int id)
    {       
        choujiangIcon[id].gameObject.SetActive(true);
        // The sprite index is the reward type, so choujiangIconSprite needs an entry for every
        // type id that can occur.
        choujiangIcon[id].sprite = choujiangIconSprite[zhongjiangType[id]];
        choujiangIcon[id].SetNativeSize();
        choujiangNum[id].gameObject.SetActive(true);
        choujiangNum[id].text = "x" + zhongjiangNum[id];
    }
}

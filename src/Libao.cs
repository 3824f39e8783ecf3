/*
 * Runs the Libao popups. openLibao shows one of eleven child panels under libaoPlane, or under a
 * flag sends the player straight to billing. buyLibao charges gold or starts billing, and
 * buyLibaoOK grants the contents, then closes the popup and saves. closeLibao hides everything and
 * may chain into another pack, based on the libaoID that openLibao stored. A separate notice panel
 * is animated in and out with DOTween and hands off to zhujiemian when it is dismissed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class Libao : MonoBehaviour
{
  private static Libao _instance;
  public static Libao Instance 
  {
    get
    {
      if (_instance == null)
      {
        _instance = new Libao();
      }
      return _instance;
    }
  }
  public void Awake()     
  {
    _instance = this;
  }

  public Transform parent;
  private System.Random rand;
  public GameObject libaoPlane;
  public Sprite[] closeSprite;
  public Sprite[] buySprite;
  /// <summary>
  /// Eleven pack panels, indexed by pack id and filled in Start from libaoPlane's children in
  /// hierarchy order.
  /// </summary>
  private Transform[] libao;
  /// <summary>
  /// close, buy, price, price1 and shou cover only the first eight panels (libao.Length - 3);
  /// panels 8 to 10 have none of these parts.
  /// </summary>
  private Image[] close;
  private Image[] buy;
  private Text[] price;
  private GameObject[] price1;
  private GameObject[] shou;
  /// <summary>
  /// Id last passed to openLibao; closeLibao decides any follow-up popup from it.
  /// </summary>
  private int libaoID;
  /// <summary>
  /// Gold price objects for packs 2 to 5, taken from child 5 of those panels, so goldPrice[k]
  /// belongs to pack k + 2. They start hidden, and getCs decides when they show.
  /// </summary>
  private GameObject[] goldPrice;

  public GameObject gonggaoPanel;
  public Transform gonggaoObj;
  public Text gonggaoText;
  public static int gonggaoNum = 1;
  // Use this for initialization
  void Start()
  {
    rand = new System.Random();
    goldPrice = new GameObject[4];
    libao = new Transform[11];
    close = new Image[libao.Length - 3];
    buy = new Image[libao.Length - 3];
    price = new Text[libao.Length - 3];
    price1 = new GameObject[libao.Length - 3];
    shou = new GameObject[libao.Length - 3];
    for (int i = 0; i < libao.Length; i++)
    {
      libao[i] = libaoPlane.transform.GetChild(i);
    }
    for (int i = 0; i < buy.Length; i++)
    {
      // Each of the first eight panels needs children 1 to 4 in this order: close button, buy
      // button (whose first child is the shou object), price text and price1 object.
      close[i] = libao[i].GetChild(1).GetComponent<Image>();
      buy[i] = libao[i].GetChild(2).GetComponent<Image>();
      shou[i] = libao[i].GetChild(2).GetChild(0).gameObject;
      price[i] = libao[i].GetChild(3).GetComponent<Text>();
      price1[i] = libao[i].GetChild(4).gameObject;
    }
    for (int i = 0; i < goldPrice.Length; i++)
    {
      goldPrice[i] = libao[i + 2].GetChild(5).gameObject;
      goldPrice[i].SetActive(false);
    }
  }

  // Update is called once per frame
  void Update()
  {

  }


  /// <summary>
  /// Chooses one of two looks for the eight priced panels. When either kaiguan_moni flag is 1, the
  /// price text is swapped for price1, shou shows, and the second close sprite and third buy sprite
  /// are used. Otherwise the price text is tinted with GameData.getColor and kaiguan_1 picks the
  /// first or second sprite pair. In both looks the block after the loop overrides packs 2 to 5:
  /// kaiguan_hero_RmbOrGold 0 keeps the usual price, and any other value shows the gold price
  /// instead.
  /// </summary>
  void getCs()
  {
    if (GameData.kaiguan_moni_17 == 1 || GameData.kaiguan_moni_18 == 1)
    {
      for (int i = 0; i < price.Length; i++)
      {
        price[i].gameObject.SetActive(false);
        price1[i].gameObject.SetActive(true);
        shou[i].SetActive(true);
        close[i].sprite = closeSprite[1];
        buy[i].sprite = buySprite[2];
      }
      if (GameData.kaiguan_hero_RmbOrGold == 0)
      {
        price1[2].gameObject.SetActive(true);
        price1[3].gameObject.SetActive(true);
        price1[4].gameObject.SetActive(true);
        price1[5].gameObject.SetActive(true);
        goldPrice[0].SetActive(false);
        goldPrice[1].SetActive(false);
        goldPrice[2].SetActive(false);
        goldPrice[3].SetActive(false);
      }
      else
      {
        price1[2].gameObject.SetActive(false);
        price1[3].gameObject.SetActive(false);
        price1[4].gameObject.SetActive(false);
        price1[5].gameObject.SetActive(false);
        goldPrice[0].SetActive(true);
        goldPrice[1].SetActive(true);
        goldPrice[2].SetActive(true);
        goldPrice[3].SetActive(true);
      }
    }
    else
    {
      for (int i = 0; i < price.Length; i++)
      {
        price[i].gameObject.SetActive(true);
        price1[i].gameObject.SetActive(false);
        price[i].color = GameData.getColor();
        shou[i].SetActive(false);
        if (GameData.kaiguan_1 == 1)
        {
          close[i].sprite = closeSprite[0];
          buy[i].sprite = buySprite[0];
        }
        else
        {
          close[i].sprite = closeSprite[1];
          buy[i].sprite = buySprite[1];
        }
      }
      if (GameData.kaiguan_hero_RmbOrGold == 0)
      {
        price[2].gameObject.SetActive(true);
        price[3].gameObject.SetActive(true);
        price[4].gameObject.SetActive(true);
        price[5].gameObject.SetActive(true);
        goldPrice[0].SetActive(false);
        goldPrice[1].SetActive(false);
        goldPrice[2].SetActive(false);
        goldPrice[3].SetActive(false);
      }
      else
      {
        price[2].gameObject.SetActive(false);
        price[3].gameObject.SetActive(false);
        price[4].gameObject.SetActive(false);
        price[5].gameObject.SetActive(false);
        goldPrice[0].SetActive(true);
        goldPrice[1].SetActive(true);
        goldPrice[2].SetActive(true);
        goldPrice[3].SetActive(true);
      }
    }
  }

  /// <summary>
  /// Start must have run first, because getCs and the panel lookup use arrays built there; id
  /// ranges over 0 to 10.
  /// </summary>
  public void openLibao(int id)   
  {
    libaoID = id;
    getCs();
    // With kaiguan_2 set, packs 0 to 7 skip the panel and go straight to billing with the same
    // codes buyLibao uses in money mode; packs 8 to 10 always show their panel.
    if (GameData.kaiguan_2 == 1 && id < 8)
    {
      switch (id)     
      {
        case 0:   
          SdkControl.onBilling(2);
          break;
        case 1:   
          SdkControl.onBilling(6);
          break;
        case 2:   
          SdkControl.onBilling(8);
          break;
        case 3:   
          SdkControl.onBilling(16);
          break;
        case 4:   
          SdkControl.onBilling(9);
          break;
        case 5:   
          SdkControl.onBilling(11);
          break;
        case 6:     
          SdkControl.onBilling(12);
          break;
        case 7:   
          SdkControl.onBilling(13);
          break;
      }
    }
    else
    {
      libaoPlane.SetActive(true);
      libao[id].gameObject.SetActive(true);
    }
  }
  public void closeLibao()    
  {
    Music.Instance().playSound("UI_click");
    for (int i = 0; i < libao.Length; i++)
    {
      libao[i].gameObject.SetActive(false);
    }
    libaoPlane.SetActive(false);
    // libaoID still holds the pack that was open; an openLibao call below overwrites it.
    switch (libaoID)    
    {
      case 2:
      case 3:
      case 4:
      case 5:
        {
          // Packs 2 to 5 sell hero libaoID - 1. If that hero is still unowned, the lobby's
          // selection is switched to GameData.heroID.
          if (LobbyHUDControl.Instance != null)
          {
            if (GameBean.heroBean[libaoID - 1].yongyou == 0)
            {
              LobbyHUDControl.Instance.tabHero(GameData.heroID);
            }
          }
          break;
        }
      case 9:
      case 10:
        {
          // Closing pack 9 or 10 opens another pack only when zhujiemian.libaoID is positive.
          // Resetting it first stops the next close from chaining again.
          if (zhujiemian.libaoID > 0)
          {
            zhujiemian.libaoID = 0;
            // rand.Next(0, 5) yields 0 to 4. For a value k below 4, pack k + 2 opens if hero k + 1
            // is unowned, otherwise pack 6 opens; for 4, pack 6 opens. Example: k = 2 with hero 3
            // owned opens pack 6.
            int a =rand.Next(0, 5);
            switch (a)
            {
              case 0:
                if (GameBean.heroBean[1].yongyou == 0)
                {
                  openLibao(2);
                }
                else
                {
                  openLibao(6);
                }
                break;
              case 1:
                if (GameBean.heroBean[2].yongyou == 0)
                {
                  openLibao(3);
                }
                else
                {
                  openLibao(6);
                }
                break;
              case 2:
                if (GameBean.heroBean[3].yongyou == 0)
                {
                  openLibao(4);
                }
                else
                {
                  openLibao(6);
                }
                break;
              case 3:
                if (GameBean.heroBean[4].yongyou == 0)
                {
                  openLibao(5);
                }
                else
                {
                  openLibao(6);
                }
                break;
              case 4:
                openLibao(6);
                break;
            }
          }
          break;
        }
    }
  }

  /// <summary>
  /// Handler for a pack's buy button. Packs 0, 1, 6 and 7 always go to SdkControl.onBilling and are
  /// not granted here; packs 8 to 10 are granted at once with no cost check.
  /// </summary>
  public void buyLibao(int id)    
  {
    Music.Instance().playSound("UI_click");
    switch (id)   
    {
      case 0:   
        SdkControl.onBilling(2);
        break;
      case 1:   
        SdkControl.onBilling(6);
        break;
      case 2:   
        // Hero packs 2 to 5 use billing when kaiguan_hero_RmbOrGold is 0. Otherwise they cost
        // 10000 gold, deducted through Gold.setGold before the grant; when gold is short, a tip is
        // shown under parent instead.
        if (GameData.kaiguan_hero_RmbOrGold == 0)
        {
          SdkControl.onBilling(8);
        }
        else
        {
          if (GameData.gold >= 10000)
          {
            Gold.Instance.setGold(-10000);
            buyLibaoOK(id);
          }
          else
          {
            MyTips.Instance.openTips(parent, "金币不足！");
          }
        }
        break;
      case 3:   
        if (GameData.kaiguan_hero_RmbOrGold == 0)
        {
          SdkControl.onBilling(16);
        }
        else
        {
          if (GameData.gold >= 10000)
          {
            Gold.Instance.setGold(-10000);
            buyLibaoOK(id);
          }
          else
          {
            MyTips.Instance.openTips(parent, "金币不足！");
          }
        }
        break;
      case 4:   
        if (GameData.kaiguan_hero_RmbOrGold == 0)
        {
          SdkControl.onBilling(9);
        }
        else
        {
          if (GameData.gold >= 10000)
          {
            Gold.Instance.setGold(-10000);
            buyLibaoOK(id);
          }
          else
          {
            MyTips.Instance.openTips(parent, "金币不足！");
          }
        }
        break;
      case 5:   
        if (GameData.kaiguan_hero_RmbOrGold == 0)
        {
          SdkControl.onBilling(11);
        }
        else
        {
          if (GameData.gold >= 10000)
          {
            Gold.Instance.setGold(-10000);
            buyLibaoOK(id);
          }
          else
          {
            MyTips.Instance.openTips(parent, "金币不足！");
          }
        }
        break;
      case 6:     
        SdkControl.onBilling(12);
        break;
      case 7:   
        SdkControl.onBilling(13);
        break;
      case 8:   
        buyLibaoOK(8);
        break;
      case 9:   
        buyLibaoOK(9);
        break;
      case 10:   
        buyLibaoOK(10);
        break;
    }
  }
  /// <summary>
  /// Grants a pack's contents and shows a tip under parent, then closes the popups and saves. The
  /// grant comes first, so closeLibao's ownership check already sees a bought hero as owned.
  /// </summary>
  public void buyLibaoOK(int id)    
  {
    switch (id)   
    {
      // Packs 0 and 1 hand off to Shop at tier 2, and the tip reads its amount from the same row 2
      // of the gold or diamond table.
      case 0:   
        Shop.Instance.buyGoldOK(2);
        MyTips.Instance.openTips(parent, "金币+" + GameData.Instance.goldObj.dataArray[2].Num);
        break;
      case 1:   
        Shop.Instance.buyDiamondOK(2);
        MyTips.Instance.openTips(parent, "钻石+" + GameData.Instance.diamondObj.dataArray[2].Num);
        break;
      // The hero index is the pack id minus one: pack 2 grants hero 1 and colours hero icon 1. The
      // lobby hero info, the lose screen and the level screen are each refreshed only if their HUD
      // is present.
      case 2:   
        GameBean.heroBean[1].yongyou = 1;
        MyTips.Instance.openTips(parent, "菲菲购买成功");
        if (LobbyHUDControl.Instance != null)
        {
          heroxiangqing.Instance.showHeroInfo(LobbyHUDControl.Instance.heroID);
        }
        if (GameHUDControl.Instance != null)
        {
          if (loseScript.Instance.lose)
          {
            loseScript.Instance.closeLose();
          }
        }
        if (MapHUDControl.Instance != null)
        {
          if (LevelScript.Instance.open)
          {
            LevelScript.Instance.buyHero = true;
            LevelScript.Instance.setBuyButton(1);
          }
        }
        if (GameHUDControl.Instance != null)
        {
          gameUiScript.Instance.setHeroIconColor(1);
        }
        break;
      case 3:   
        GameBean.heroBean[2].yongyou = 1;
        MyTips.Instance.openTips(parent, "波比购买成功");
        if (LobbyHUDControl.Instance != null)
        {
          heroxiangqing.Instance.showHeroInfo(LobbyHUDControl.Instance.heroID);
        }
        if (GameHUDControl.Instance != null)
        {
          if (loseScript.Instance.lose)
          {
            loseScript.Instance.closeLose();
          }
        }
        if (MapHUDControl.Instance != null)
        {
          if (LevelScript.Instance.open)
          {
            LevelScript.Instance.buyHero = true;
            LevelScript.Instance.setBuyButton(1);
          }
        }
        if (GameHUDControl.Instance != null)
        {
          gameUiScript.Instance.setHeroIconColor(2);
        }
        break;
      case 4:   
        GameBean.heroBean[3].yongyou = 1;
        MyTips.Instance.openTips(parent, "呆呆购买成功");
        if (LobbyHUDControl.Instance != null)
        {
          heroxiangqing.Instance.showHeroInfo(LobbyHUDControl.Instance.heroID);
        }
        if (GameHUDControl.Instance != null)
        {
          if (loseScript.Instance.lose)
          {
            loseScript.Instance.closeLose();
          }
        }
        if (MapHUDControl.Instance != null)
        {
          if (LevelScript.Instance.open)
          {
            LevelScript.Instance.buyHero = true;
            LevelScript.Instance.setBuyButton(1);
          }
        }
        if (GameHUDControl.Instance != null)
        {
          gameUiScript.Instance.setHeroIconColor(3);
        }
        break;
      case 5:   
        GameBean.heroBean[4].yongyou = 1;
        MyTips.Instance.openTips(parent, "超人强购买成功");
        if (LobbyHUDControl.Instance != null)
        {
          heroxiangqing.Instance.showHeroInfo(LobbyHUDControl.Instance.heroID);
        }
        if (GameHUDControl.Instance != null)
        {
          if (loseScript.Instance.lose)
          {
            loseScript.Instance.closeLose();
          }
        }
        if (MapHUDControl.Instance != null)
        {
          if (LevelScript.Instance.open)
          {
            LevelScript.Instance.buyHero = true;
            LevelScript.Instance.setBuyButton(1);
          }
        }
        if (GameHUDControl.Instance != null)
        {
          gameUiScript.Instance.setHeroIconColor(4);
        }
        break;
      case 6:   
        // itemNum[0] and itemNum[1] are the two item counts that packs 6 to 10 add to.
        GameData.itemNum[0] += 20;
        GameData.itemNum[1] += 30;
        MyTips.Instance.openTips(parent, "生命守护+20 超级护盾+30");
        break;
      case 7:   
        Gold.Instance.setGold(1000);
        Diamond.Instance.setDiamond(50);
        GameData.itemNum[0] ++;
        GameData.itemNum[1] += 2;
        // LobbyHUDControl.init reads this flag to keep libao2 hidden on later visits.
        GameData.xinshoulibao = 1;
        MyTips.Instance.openTips(parent, "购买成功");
        if (LobbyHUDControl.Instance != null)
        {
          LobbyHUDControl.Instance.libao2.SetActive(false);
        }
        break;
      // Gold and diamonds go through setGold and setDiamond, which animate and save on their own.
      case 8:   
        Gold.Instance.setGold(100);
        Diamond.Instance.setDiamond(10);
        GameData.itemNum[0] ++;
        GameData.itemNum[1] ++;
        MyTips.Instance.openTips(parent, "领取成功");
        break;
      case 9:     
        GameData.itemNum[0]++;
        MyTips.Instance.openTips(parent, "生命守护+1");
        break;
      case 10:     
        GameData.itemNum[1]++;
        MyTips.Instance.openTips(parent, "超级护盾+1");
        break;
    }
    closeLibao();
    SaveData.save();
  }
  /// <summary>
  /// Shows the notice panel, popping its content from scale 0 to 1 over 0.3 s with a bounce.
  /// </summary>
  public void openGonggao()   
  {
    Libao.gonggaoNum--;
    gonggaoPanel.SetActive(true);
    gonggaoObj.localScale = Vector3.zero;
    gonggaoObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
  }
  public void closeGonggao()    
  {
    Music.Instance().playSound("UI_click");
    // The panel stays active until the 0.3 s shrink completes; only then does the callback hide it
    // and call zhujiemian's openLibao.
    gonggaoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(() =>    
    {
      closeGonggao1();
    });
  }
  void closeGonggao1()    
  {
    gonggaoPanel.SetActive(false);
    zhujiemian.Instance.openLibao();
  }
}

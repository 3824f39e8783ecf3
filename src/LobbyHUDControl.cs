/*
 * Drives the lobby screen. Start plays the menu music once per session, hides libao2 when
 * GameData.xinshoulibao is 1, calls zhujiemian.comeMoveUI and selects hero 0. tabHero is the hub
 * of hero selection: it updates the icons, the 3D models once LoadUIHero has set moxingOK, and
 * heroxiangqing's info. Buttons route to Shop, Libao and zhujiemian, and on Android the Escape key
 * acts as back.
 */
using UnityEngine;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;  
public class LobbyHUDControl : MonoBehaviour
{
  private static LobbyHUDControl _instance;

  public static LobbyHUDControl Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new LobbyHUDControl();
      }
      return _instance;
    }
  }
  public void Awake()   
  {
    _instance = this;
  }

  public Transform parent;
  public System.Random rand;
  /// <summary>
  /// Filled by LoadUIHero and indexed by hero id 0 to 4.
  /// </summary>
  public GameObject[] heroMoxing = new GameObject[5];
  public bool moxingOK;
  public GameObject moxingCamera;

  public Transform[] heroIcon;
  public int heroID;

  public GameObject libao1;
  public GameObject libao2;

  public GameObject guanggao;

  void Start ()
  {
    init();
  }
  // Update is called once per frame
  void Update()
  {
    if (Application.platform == RuntimePlatform.Android)
    {
      if (Input.GetKeyDown(KeyCode.Escape))
      {
        back();
      }
    }
  }

  public void openGuanggao(Sprite img){
    guanggao.SetActive(true);
    guanggao.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = img;
  }
  public void closeGuanggao(){
    guanggao.SetActive(false);
  }

  void init()   
  {
    // The static flag keeps the menu music from restarting when the lobby is loaded again.
    if (!StartHUDControl.musicOpen)
    {
      StartHUDControl.musicOpen = true;
      Music.Instance().playMusic("bg_menu");
    }
    rand = new System.Random();
    if (GameData.xinshoulibao == 1)
    {
      libao2.SetActive(false);
    }
    zhujiemian.Instance.comeMoveUI();

    for (int i = 0; i < heroIcon.Length; i++)
    {
      heroIcon[i].GetComponent<Button>().image.color = new Color(0.7f, 0.7f, 0.7f);
    }
    // -1 lets tabHero(0) pass its same-hero check and skip resetting a previous icon.
    heroID = -1;
    tabHero(0);
  }

  /// <summary>
  /// Invoked 0.1 s after hero 1 is selected. Only at guide step 102 does it advance the guide to
  /// 200, show dialog 7 and save.
  /// </summary>
  void addYindao()
  {
    if (GameData.guideProgress == 102)
    {
      GameData.guideProgress = 200;
      ScenarioManager._Instance.ShowDialogScenario(7, null);
      SaveData.save();
    }
  }

  public void tabHero(int id)   
  {
    if (heroID == id)
    {
      return;
    }
    switch (id)   
    {
      case 0:   
        Music.Instance().playSound("bear1Sound");
        break;
      case 1:   
        Music.Instance().playSound("bear2Sound");
        Invoke("addYindao", 0.1f);
        break;
      case 2:   
        Music.Instance().playSound("bear3Sound");
        break;
      case 3:   
        Music.Instance().playSound("bear4Sound");
        break;
      case 4:   
        Music.Instance().playSound("bear5Sound");
        break;
    }

    // Unselected icons sit at scale 1 and grey 0.7; the selected one is scaled to 1.2 and tinted
    // white.
    if (heroID > -1)
    {
      heroIcon[heroID].rectTransform().localScale = Vector3.one;
      heroIcon[heroID].GetComponent<Button>().image.color = new Color(0.7f, 0.7f, 0.7f);
    }
    heroIcon[id].rectTransform().localScale = new Vector2(1.2f, 1.2f);
    heroIcon[id].GetComponent<Button>().image.color = Color.white;

    // Until LoadUIHero finishes, the model slots are empty, so model switching waits for moxingOK.
    if (moxingOK)
    {
      heroMoxing[heroID].SetActive(false);
      heroMoxing[id].SetActive(true);
    }
    heroID = id;
    heroxiangqing.Instance.showHeroInfo(heroID);
    if(chengjiu.Instance.isShowChengjiu) chengjiu.Instance.CloseChengjiu();
  }
  public void heroUp()
  {
    heroxiangqing.Instance.heroUp(heroID);
    heroxiangqing.Instance.showHeroInfo(heroID);
  }

  public void openShop(int id)     
  {
    Music.Instance().playSound("UI_click");
    switch (id) 
    {
      case 0: 
        Shop.Instance.openShop(0);
        break;
      case 1: 
        Shop.Instance.openShop(1);
        break;
      case 2: 
        GameData.openTili();
        break;
    }
  }

  public void openLibao(int id)     
  {
    Music.Instance().playSound("UI_click");
    switch (id) 
    {
      case 0: 
        Libao.Instance.openLibao(6);
        break;
      case 1: 
        Libao.Instance.openLibao(7);
        break;
    }
  }
  public void startGame()    
  {
    Music.Instance().playSound("UI_click");
    // An unowned hero opens its pack instead: hero n maps to pack n + 1, which grants hero n.
    if (GameBean.heroBean[heroID].yongyou == 1)
    {
      zhujiemian.Instance.outMoveUI(1);
    }
    else
    {
      Libao.Instance.openLibao(heroID + 1);
    }

  }

  /// <summary>
  /// When the chengjiu panel is shown, closing it uses up the back action.
  /// </summary>
  public void back()  
  {
    if(chengjiu.Instance.isShowChengjiu)
    {
       Music.Instance().playSound("UI_click");
       chengjiu.Instance.CloseChengjiu();
       return;
    }
    Music.Instance().playSound("UI_back");
    zhujiemian.Instance.outMoveUI(0);
  }

}

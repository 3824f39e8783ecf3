/*
 * Same rolling counter as the diamond display, driven by GameData.gold. setGold applies a change,
 * saves and picks a per-frame step, and Update uses that step to walk the shown value to the new
 * total, clamping at the end.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gold : MonoBehaviour 
{
  private static Gold _instance;
  public static Gold Instance 
  {
    get
    {
      if (_instance == null)
      {
        _instance = new Gold();
      }
      return _instance;
    }
  }
  public void Awake()     
  {
    _instance = this;
  }

  public Text text;
  private int gold;
  /// <summary>
  /// Per-frame step. It stays set after the counter catches up, and from then on neither of
  /// Update's branches matches.
  /// </summary>
  private int addGold;

  void Start ()
  {
    updateText(GameData.gold);
  }
  // Update is called once per frame
  void Update()
  {
    if (text != null && addGold != 0)
    {
      if (gold < GameData.gold)
      {
        gold += addGold;
        if (gold >= GameData.gold)
        {
          gold = GameData.gold;
        }
        text.text = gold + string.Empty;
      }
      else if (gold > GameData.gold)
      {
        gold -= addGold;
        if (gold <= GameData.gold)
        {
          gold = GameData.gold;
        }
        text.text = gold + string.Empty;
      }
    }
  }

  public void updateText(int num)   
  {
    if (text != null)
    {
      text.text = num + string.Empty;
    }
  }

  public void setGold(int num)   
  {
    gold = GameData.gold;
    GameData.gold += num;
    if (gold < GameData.gold)   
    {
      addGold = (GameData.gold - gold) / 20;
      if (addGold < 1)
      {
        addGold = 1;
      }
    }
    else if (gold > GameData.gold)
    {
      // Example: spending 10000 gives a step of 500, so the counter drops over 20 frames; a change
      // under 20 still moves by 1.
      addGold = (gold - GameData.gold) / 20;
      if (addGold < 1)
      {
        addGold = 1;
      }
    }

    // Only gains count toward the setChengjiu and setRenwu progress.
    if (num > 0)
    {
      GameData.Instance.setChengjiu(1, num);
      GameData.Instance.setRenwu(0, num);
    }
    if (LobbyHUDControl.Instance != null)
    {
     zhujiemian.Instance.setHongdian();
    }
    SaveData.save();
  }
}

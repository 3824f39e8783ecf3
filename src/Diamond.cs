/*
 * Keeps an on-screen diamond counter in step with GameData.diamond. setDiamond applies a change,
 * saves and picks a step size, and Update then walks the shown number toward the new total by that
 * step each frame. Gains also feed GameData's setChengjiu and setRenwu counters, and zhujiemian's
 * setHongdian runs when a lobby is present.
 */
using UnityEngine;
using UnityEngine.UI;

public class Diamond : MonoBehaviour 
{
  private static Diamond _instance;
  public static Diamond Instance 
  {
    get
    {
      if (_instance == null)
      {
        _instance = new Diamond();
      }
      return _instance;
    }
  }
  public void Awake()     
  {
    _instance = this;
  }

  public Text text;
  /// <summary>
  /// Number currently shown; it lags behind GameData.diamond while the counter is still moving.
  /// </summary>
  private int diamond;
  private int addDiamond;

  void Start ()
  {
    updateText(GameData.diamond);
  }
  // Update is called once per frame
  void Update()
  {
    if (text != null && addDiamond != 0)
    {
      if (diamond < GameData.diamond)
      {
        diamond += addDiamond;
        // Clamp so that a step larger than the remaining gap never overshoots the target.
        if (diamond >= GameData.diamond)
        {
          diamond = GameData.diamond;
        }
        text.text = diamond + string.Empty;
      }
      else if (diamond > GameData.diamond)
      {
        diamond -= addDiamond;
        if (diamond <= GameData.diamond)
        {
          diamond = GameData.diamond;
        }
        text.text = diamond + string.Empty;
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

  public void setDiamond(int num)   
  {
    // The movement restarts from the total before this change, even if an earlier movement had not
    // finished.
    diamond = GameData.diamond;
    GameData.diamond += num;
    if (diamond < GameData.diamond)   
    {
      // A twentieth of the gap, and at least 1, so most changes finish in about 20 frames; a gain
      // of 50 gives a step of 2 and takes 25 frames.
      addDiamond = (GameData.diamond - diamond) / 20;
      if (addDiamond < 1)
      {
        addDiamond = 1;
      }
    }
    else if (diamond > GameData.diamond)
    {
      addDiamond = (diamond - GameData.diamond) / 20;
      if (addDiamond < 1)
      {
        addDiamond = 1;
      }
    }

    if (num > 0) 
    {
      GameData.Instance.setChengjiu(2, num);
      GameData.Instance.setRenwu(1, num);
    }
    if (LobbyHUDControl.Instance != null)
    {
     zhujiemian.Instance.setHongdian();
    }
    SaveData.save();
  }
}

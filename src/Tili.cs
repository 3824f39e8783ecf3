/*
 * Keeps GameData.tili between 0 and 30 and mirrors it as n/30 in text, with Start showing the
 * stored value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tili : MonoBehaviour
{
    public Text text;
    // Use this for initialization
    void Start()
    {
        text.text = GameData.tili + "/30";
    }

    #region 实例化
    private static Tili _instance;
    public static Tili Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Tili();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    #endregion

    public void setTili(int num)
    {
        // Adds the delta, then clamps: 25 + 20 becomes 30 and 3 - 5 becomes 0; the label is
        // refreshed even when nothing changed.
        GameData.tili += num;
        if (GameData.tili > 30)
        {
            GameData.tili = 30;
        }
        if (GameData.tili < 0)
        {
            GameData.tili = 0;
        }

        text.text = GameData.tili + "/30";
    }

}

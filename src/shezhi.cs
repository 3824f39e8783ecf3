/*
 * Settings panel holding the mail list and the music and sound toggles. Start copies
 * GameData.yinyue and yinxiao into the toggles. OpenShezhi pops the panel in and builds one
 * Youjian row per GameData.mails entry. A row's open calls openMailInfoPanel, which remembers
 * mailID and fills the detail window. tuichumailbutton closes that window, grants the attachments
 * of an unclaimed type-1 mail, marks it claimed and saves.
 */
using UnityEngine;
using DG.Tweening;

public class shezhi : MonoBehaviour
{

    public GameObject shezhiPanel;
    public Transform shezhiObj;

    public GameObject youjianPrefab;
    public Transform youjianPrefabParent;

    public GameObject openmailPanel;
    public Transform openmailObj;
    public GameObject wozhidaole;
    public GameObject lingqu;

    public Sprite[] icon;

    public GameObject zanwuyoujian;

    public UnityEngine.UI.Toggle yinyue;
    public UnityEngine.UI.Toggle yinxiao;

    /// <summary>
    /// Index into GameData.mails of the mail in the detail window; set by openMailInfoPanel and
    /// read by tuichumailbutton.
    /// </summary>
    private int mailID;

    // Use this for initialization
    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void init()
    {
        // Only a stored value of 1 turns a toggle on; any other value leaves it off.
        if (GameData.yinyue == 1)
        {
            yinyue.isOn = true;
        }
        else
        {
            yinyue.isOn = false;
        }
        if (GameData.yinxiao == 1)
        {
            yinxiao.isOn = true;
        }
        else
        {
            yinxiao.isOn = false;
        }
    }

    public void OpenShezhi()
    {
        shezhiPanel.SetActive(true);
        shezhiObj.localScale = Vector3.zero;
        shezhiObj.DOScale(1, 0.3f).SetEase(Ease.InOutSine);
        AddMailPrefab();
    }

    public void CloseShezhi()
    {
        Music.Instance().playSound("UI_click");
        shezhiObj.DOScale(0, 0.3f).SetEase(Ease.InOutBack).OnComplete(CloseShezhi1);

    }

    private void CloseShezhi1()
    {
        shezhiPanel.SetActive(false);
    }

    public void openMailInfoPanel(int id)
    {
        Music.Instance().playSound("UI_click");
        mailID = id;
        MailData mail = GameData.mails[id];
        openmailPanel.SetActive(true);
        openmailObj.localScale = Vector3.zero;
        openmailObj.DOScale(1, 0.3f).SetEase(Ease.InOutSine);

        openmailObj.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "标题：" + mail.title;
        openmailObj.GetChild(1).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "内容：" + mail.context;
        openmailObj.GetChild(1).GetChild(1).GetComponent<UnityEngine.UI.Text>().text = "发件人：" + mail.fromName;
        System.DateTime time = ConvertIntDateTime(mail.createDate);
        openmailObj.GetChild(1).GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "日期：" + time.ToString("MM/dd/yyyy HH:mm:ss");
        // Type 0 mails show no attachment slots, and only wozhidaole is shown.
        if (mail.type == 0)
        {
            openmailObj.GetChild(3).GetChild(0).gameObject.SetActive(false);
            openmailObj.GetChild(3).GetChild(1).gameObject.SetActive(false);
            lingqu.SetActive(false);
            wozhidaole.SetActive(true);
        }
        else
        {
            // When mail.lingqu is false wozhidaole is shown, and when it is true the lingqu object
            // is shown.
            if (!mail.lingqu)
            {
                lingqu.SetActive(false);
                wozhidaole.SetActive(true);
            }
            else
            {
                lingqu.SetActive(true);
                wozhidaole.SetActive(false);
            }
            // Both slots are hidden first, so a mail with one attachment does not keep the second
            // slot from a previously opened mail.
            openmailObj.GetChild(3).GetChild(0).gameObject.SetActive(false);
            openmailObj.GetChild(3).GetChild(1).gameObject.SetActive(false);
            for (int a = 0; a < mail.getFujian().Count; a++)
            {
                openmailObj.GetChild(3).GetChild(a).gameObject.SetActive(true);
                // Each attachment is a pair: [0] is its kind and [1] its amount. Kinds 0, 1, 3 and
                // 4 map to icon[0] through icon[3]; any other kind keeps the slot's previous
                // sprite. For example, {1, 50} shows icon[1] and "x50".
                switch (mail.getFujian()[a][0])
                {
                    case 0:
                        openmailObj.GetChild(3).GetChild(a).GetComponent<UnityEngine.UI.Image>().sprite = icon[0];
                        break;
                    case 1:
                        openmailObj.GetChild(3).GetChild(a).GetComponent<UnityEngine.UI.Image>().sprite = icon[1];
                        break;
                    case 3:
                        openmailObj.GetChild(3).GetChild(a).GetComponent<UnityEngine.UI.Image>().sprite = icon[2];
                        break;
                    case 4:
                        openmailObj.GetChild(3).GetChild(a).GetComponent<UnityEngine.UI.Image>().sprite = icon[3];
                        break;
                }
                openmailObj.GetChild(3).GetChild(a).GetComponent<UnityEngine.UI.Image>().SetNativeSize();
                openmailObj.GetChild(3).GetChild(a).GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "x" + mail.getFujian()[a][1];
            }
        }
    }

    public void tuichumailbutton()
    {
        Music.Instance().playSound("UI_click");
        // The close tween starts first while the reward is granted immediately; the panel is
        // deactivated in tuichumailbutton1 when the tween completes.
        openmailObj.DOScale(0, 0.3f).SetEase(Ease.InOutBack).OnComplete(tuichumailbutton1);
        MailData mail = GameData.mails[mailID];
        // Kinds match openMailInfoPanel: 0 gold, 1 diamonds, 3 added to itemNum[1], 4 added to
        // itemNum[0]. The lingqu check stops a mail from paying out twice.
        if (mail.type == 1 && !mail.lingqu)
        {
            for (int a = 0; a < mail.getFujian().Count; a++)
            {
                switch (mail.getFujian()[a][0])
                {
                    case 0:
                        Gold.Instance.setGold(mail.getFujian()[a][1]);
                        MyTips.Instance.openTips("金币" + mail.getFujian()[a][1]);
                        break;
                    case 1:
                        Diamond.Instance.setDiamond(mail.getFujian()[a][1]);
                        MyTips.Instance.openTips("钻石" + mail.getFujian()[a][1]);
                        break;
                    case 3:
                        GameData.itemNum[1] += mail.getFujian()[a][1];
                        MyTips.Instance.openTips("超级护盾" + mail.getFujian()[a][1]);
                        break;
                    case 4:
                        GameData.itemNum[0] += mail.getFujian()[a][1];
                        MyTips.Instance.openTips("生命守护" + mail.getFujian()[a][1]);
                        break;
                }
            }
        }
        // Set for every mail closed here, type 0 included; the id is also recorded through
        // addOldMailID before saving.
        mail.lingqu = true;
        GameData.Instance.addOldMailID(mail.id);
        SaveData.save();
    }

    public void tuichumailbutton1()
    {
        openmailPanel.SetActive(false);
    }
    public void AddMailPrefab()
    {

        // Any existing child skips the rebuild, so the rows reflect GameData.mails as it was when
        // the panel first opened.
        if (youjianPrefabParent.childCount > 0)
        {
            return;
        }
        for (int i = 0; i < GameData.mails.Count; i++)
        {
            GameObject obj = Instantiate(youjianPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // Named by the current child count, which matches index i while the parent starts
            // empty; Youjian parses this name as its mail id.
            obj.transform.name = youjianPrefabParent.childCount + "";
            obj.transform.parent = youjianPrefabParent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<RectTransform>().localPosition = Vector3.zero;

            // Claimed mails show child 1 and unclaimed mails show child 0, the same swap
            // Youjian.open makes.
            if (GameData.mails[i].lingqu)
            {
                obj.transform.GetChild(0).gameObject.SetActive(false);
                obj.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                obj.transform.GetChild(0).gameObject.SetActive(true);
                obj.transform.GetChild(1).gameObject.SetActive(false);

            }
            obj.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text = "标题：" + GameData.mails[i].title;
            obj.transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = "发件人：" + GameData.mails[i].fromName;
            System.DateTime time = ConvertIntDateTime(GameData.mails[i].createDate);
            obj.transform.GetChild(4).GetComponent<UnityEngine.UI.Text>().text = "日期：" + time.ToString("MM/dd/yyyy HH:mm:ss");
        }
        if (GameData.mails.Count > 0)
        {
            zanwuyoujian.SetActive(false);
        }
        else
        {
            zanwuyoujian.SetActive(true);
        }
    }

    /// <summary>
    /// Treats d as milliseconds added to the 1970 epoch after that epoch is converted to the
    /// device's local time; for example, d = 86400000 lands one day after the local-time epoch.
    /// </summary>
    System.DateTime ConvertIntDateTime(double d)
    {
        System.DateTime time = System.DateTime.MinValue;
        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(d);
        return time;
    }

    /// <summary>
    /// Passes the toggle itself to GameData.setYinyue, and setYinxiao does the same for the sound
    /// toggle.
    /// </summary>
    public void setYinyue()
    {
        Music.Instance().playSound("UI_click");
        GameData.setYinyue(yinyue);
    }

    public void setYinxiao()
    {
        Music.Instance().playSound("UI_click");
        GameData.setYinxiao(yinxiao);
    }
}

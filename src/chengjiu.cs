/*
 * Builds two lists at Start, one row per entry in GameData.Instance.renwuObj and chengjiuObj, and
 * caches each row's widgets in parallel arrays indexed by entry id. The public setters later
 * refresh one row from GameBean progress: the jindu/Mubiao text, a fill bar, and one of three
 * state objects, moving rows that have reached their target to the top; the arrays exist only
 * after Start. A five-step huoyuedu bar unlocks a step every 20 points, and claiming grants
 * rewards from huoyueObj and saves. OpenChengjiu and CloseChengjiu slide this panel and
 * zhujiemian's rightPanel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class chengjiu : MonoBehaviour
{

    #region 实例化
    private static chengjiu _instance;
    /// <summary>
    /// Falls back to FindObjectOfType when Awake has not yet run, returning null if no chengjiu
    /// exists in the scene.
    /// </summary>
    public static chengjiu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<chengjiu>();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }
    #endregion

    //成就界面
    public GameObject chengjiupanel;
    public GameObject renwuHongdian;
    public GameObject chengjiuHongdian;
    /// <summary>
    /// Set by OpenChengjiu and cleared by CloseChengjiu; nothing in this class reads it.
    /// </summary>
    public bool isShowChengjiu = false;

    //成就界面-任务
    public GameObject renwuPrefab;
    public GameObject renwuPrefabParent;
    public Image huoyueTiao;
    /// <summary>
    /// Index 1 marks a reached step; renwuIcon and renwuDuihao need at least five entries, one per
    /// step.
    /// </summary>
    public Sprite[] renwuIconSprite;
    public Image[] renwuIcon;
    public GameObject[] renwuDuihao;

    //成就界面-成就
    public GameObject chengjiuPrefab;
    public GameObject chengjiuPrefabParent;
    public Sprite[] jiangliTypeSprite;
    /// <summary>
    /// Row widget caches, sized to chengjiuObj.dataArray in Start and filled by AddChengjiuPrefab;
    /// index i is entry i.
    /// </summary>
    private Image[] chengjiuJindutiao;
    private Text[] chengjiuInfo;
    private Text[] chengjiuMubiao;
    private Image[] chengjiuJiangliType;
    private Text[] chengjiuJiangliNum;
    private GameObject[] chengjiuJinxingzhong;
    private GameObject[] chengjiuLingqu;
    private GameObject[] chengjiuYilingqu;

    //成就界面-任务
    private Text[] renwuInfo;
    private Text[] renwuMubiao;
    private Image[] renwuJiangliType;
    private Text[] renwuJiangliNum1;
    private Text[] renwuJiangliNum2;
    private GameObject[] renwuQianwang;
    private GameObject[] renwuLingqu;
    private GameObject[] renwuYilingqu;

    // Use this for initialization
    void Start()
    {
        //右边板子移到屏幕外
        chengjiupanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(652, 10);

        // Fill is huoyuedu out of 100: 45 gives 0.45, reached over 0.2 seconds.
        huoyueTiao.DOFillAmount(GameData.huoyuedu * 1.0f / 100, 0.2f);
        for (int i = 0; i < 5; i++)
        {
            if (GameData.huoyueLingqu[i] == 0)
            {
                // Step i unlocks at (i+1)*20, i.e. 20, 40, 60, 80, 100; with huoyuedu 45,
                // unclaimed steps 0 and 1 get the reached sprite, while claimed steps show their
                // check object instead.
                if (GameData.huoyuedu >= (i + 1) * 20)
                {
                    renwuIcon[i].sprite = renwuIconSprite[1];
                }
            }
            else
            {
                renwuDuihao[i].gameObject.SetActive(true);
            }
        }

        //任务
        renwuInfo = new Text[GameData.Instance.renwuObj.dataArray.Length];
        renwuMubiao = new Text[GameData.Instance.renwuObj.dataArray.Length];
        renwuJiangliType = new Image[GameData.Instance.renwuObj.dataArray.Length];
        renwuJiangliNum1 = new Text[GameData.Instance.renwuObj.dataArray.Length];
        renwuJiangliNum2 = new Text[GameData.Instance.renwuObj.dataArray.Length];
        renwuQianwang = new GameObject[GameData.Instance.renwuObj.dataArray.Length];
        renwuLingqu = new GameObject[GameData.Instance.renwuObj.dataArray.Length];
        renwuYilingqu = new GameObject[GameData.Instance.renwuObj.dataArray.Length];
        AddRenwuPrefab();

        //成就
        chengjiuJindutiao = new Image[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuInfo = new Text[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuMubiao = new Text[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuJiangliType = new Image[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuJiangliNum = new Text[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuJinxingzhong = new GameObject[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuLingqu = new GameObject[GameData.Instance.chengjiuObj.dataArray.Length];
        chengjiuYilingqu = new GameObject[GameData.Instance.chengjiuObj.dataArray.Length];
        AddChengjiuPrefab();
    }


    // Update is called once per frame
    void Update()
    {

    }

    //显示成就界面的按钮
    public void OpenChengjiu()
    {
        // Both tweens last 0.3 s with OutQuart: rightPanel moves to x 427 while this panel moves
        // to 186.5; CloseChengjiu sends them to -427 and 652.
        zhujiemian.Instance.rightPanel.GetComponent<RectTransform>().DOAnchorPosX(427, 0.3f, false).SetEase(Ease.OutQuart);
        chengjiupanel.GetComponent<RectTransform>().DOAnchorPosX(186.5f, 0.3f, false).SetEase(Ease.OutQuart);

        isShowChengjiu = true;
    }

    //关闭成就界面的按钮
    public void CloseChengjiu()
    {
        Music.Instance().playSound("UI_click");

        zhujiemian.Instance.rightPanel.GetComponent<RectTransform>().DOAnchorPosX(-427, 0.3f, false).SetEase(Ease.OutQuart);
        chengjiupanel.GetComponent<RectTransform>().DOAnchorPosX(652, 0.3f, false).SetEase(Ease.OutQuart);

        isShowChengjiu = false;
    }


    public void nextRenwu(int id)
    {
        // Rows are found by name because SetAsFirstSibling reorders children, and the name holds
        // the entry id set in AddRenwuPrefab. int.Parse throws if any child has a non-numeric
        // name, and an id with no row does nothing.
        for (int i = 0; i < renwuPrefabParent.transform.childCount; i++)
        {
            if (int.Parse(renwuPrefabParent.transform.GetChild(i).name) == id)
            {
                renwuPrefabParent.transform.GetChild(i).gameObject.SetActive(true);
                break;
            }
        }
    }

    //设置任务预制件的上进度文字
    public void setRenwuJindu(int id)
    {
        // Updates only the text, e.g. 3/5; call setRenwuButton to refresh the state objects.
        renwuMubiao[id].text = GameBean.renwuBean[id].jindu + "/" + GameData.Instance.renwuObj.dataArray[id].Mubiao;
    }

    //设置任务预制件的外观
    public void setRenwuButton(int id)
    {
        // One state object stays active: nonzero lingqu shows Yilingqu; otherwise jindu at or
        // above Mubiao shows Lingqu and moves the row first; otherwise Qianwang shows.
        if (GameBean.renwuBean[id].lingqu == 0)
        {
            if (GameBean.renwuBean[id].jindu >= GameData.Instance.renwuObj.dataArray[id].Mubiao)
            {
                renwuLingqu[id].SetActive(true);
                renwuYilingqu[id].SetActive(false);
                renwuQianwang[id].SetActive(false);

                for (int i = 0; i < renwuPrefabParent.transform.childCount; i++)
                {
                    if (int.Parse(renwuPrefabParent.transform.GetChild(i).name) == id)
                    {
                        renwuPrefabParent.transform.GetChild(i).SetAsFirstSibling();
                        break;
                    }
                }
            }
            else
            {
                renwuQianwang[id].SetActive(true);
                renwuLingqu[id].SetActive(false);
                renwuYilingqu[id].SetActive(false);
            }

        }
        else
        {
            renwuYilingqu[id].SetActive(true);
            renwuQianwang[id].SetActive(false);
            renwuLingqu[id].SetActive(false);
        }
    }

    //设置成就预制件的外观
    public void setChengjiuJindutiao(int id)
    {
        chengjiuMubiao[id].text = GameBean.chengjiuBean[id].jindu + "/" + GameData.Instance.chengjiuObj.dataArray[id].Mubiao;
        // Float division gives the bar fill, e.g. jindu 3 of Mubiao 10 gives 0.3; Image.fillAmount
        // clamps values above 1.
        chengjiuJindutiao[id].fillAmount = GameBean.chengjiuBean[id].jindu * 1.0f / GameData.Instance.chengjiuObj.dataArray[id].Mubiao;
    }

    public void setChengjiuButton(int id)
    {
        // Same three-state rule as setRenwuButton, with Jinxingzhong as the in-progress object.
        if (GameBean.chengjiuBean[id].lingqu == 0)
        {
            if (GameBean.chengjiuBean[id].jindu >= GameData.Instance.chengjiuObj.dataArray[id].Mubiao)
            {
                chengjiuLingqu[id].SetActive(true);
                chengjiuYilingqu[id].SetActive(false);
                chengjiuJinxingzhong[id].SetActive(false);

                for (int i = 0; i < chengjiuPrefabParent.transform.childCount; i++)
                {
                    if (int.Parse(chengjiuPrefabParent.transform.GetChild(i).name) == id)
                    {
                        chengjiuPrefabParent.transform.GetChild(i).SetAsFirstSibling();
                        break;
                    }
                }
            }
            else
            {
                chengjiuJinxingzhong[id].SetActive(true);
                chengjiuLingqu[id].SetActive(false);
                chengjiuYilingqu[id].SetActive(false);
            }

        }
        else
        {
            chengjiuYilingqu[id].SetActive(true);
            chengjiuJinxingzhong[id].SetActive(false);
            chengjiuLingqu[id].SetActive(false);
        }
    }


    //增加任务的预制件
    void AddRenwuPrefab()
    {
        for (int i = 0; i < GameData.Instance.renwuObj.dataArray.Length; i++)
        {
            // Each row is named by the child count at creation, so with an empty parent row i is
            // named i; every later lookup by name depends on that.
            GameObject renwu = Instantiate(renwuPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            renwu.name = renwuPrefabParent.transform.childCount + string.Empty;
            // Setting transform.parent keeps the world pose, so scale and local position are reset
            // right after.
            renwu.transform.parent = renwuPrefabParent.transform;
            renwu.transform.localScale = new Vector3(1, 1, 1);
            renwu.GetComponent<RectTransform>().localPosition = Vector3.zero;

            // The prefab must keep this child layout: 1 info text, 2 reward group (0 icon, 1 and 3
            // amounts), 3 target text, and 4 to 6 the three state objects.
            renwuInfo[i] = renwu.transform.GetChild(1).GetComponent<Text>();
            renwuJiangliType[i] = renwu.transform.GetChild(2).GetChild(0).GetComponent<Image>();
            renwuJiangliNum1[i] = renwu.transform.GetChild(2).GetChild(1).GetComponent<Text>();

            renwuJiangliNum2[i] = renwu.transform.GetChild(2).GetChild(3).GetComponent<Text>();
            renwuMubiao[i] = renwu.transform.GetChild(3).GetComponent<Text>();
            renwuQianwang[i] = renwu.transform.GetChild(4).gameObject;

            renwuLingqu[i] = renwu.transform.GetChild(5).gameObject;
            renwuYilingqu[i] = renwu.transform.GetChild(6).gameObject;

            renwuInfo[i].text = GameData.Instance.renwuObj.dataArray[i].Info;

            // Only the first reward type picks the icon, used as an index into jiangliTypeSprite,
            // while two amounts are shown.
            renwuJiangliType[i].sprite = jiangliTypeSprite[GameData.Instance.renwuObj.dataArray[i].Jianglitype[0]];

            renwuJiangliNum1[i].text = string.Empty + GameData.Instance.renwuObj.dataArray[i].Jianglinum[0];
            renwuJiangliNum2[i].text = string.Empty + GameData.Instance.renwuObj.dataArray[i].Jianglinum[1];
            renwuMubiao[i].text = GameBean.renwuBean[i].jindu + "/" + GameData.Instance.renwuObj.dataArray[i].Mubiao;

            // Same three-state rule as setRenwuButton, without reordering; ordering happens in the
            // loop below.
            if (GameBean.renwuBean[i].lingqu == 0)
            {
                if (GameBean.renwuBean[i].jindu >= GameData.Instance.renwuObj.dataArray[i].Mubiao)
                {
                    renwuLingqu[i].SetActive(true);
                    renwuYilingqu[i].SetActive(false);
                    renwuQianwang[i].SetActive(false);
                }
                else
                {
                    renwuQianwang[i].SetActive(true);
                    renwuLingqu[i].SetActive(false);
                    renwuYilingqu[i].SetActive(false);
                }

            }
            else
            {
                renwuYilingqu[i].SetActive(true);
                renwuQianwang[i].SetActive(false);
                renwuLingqu[i].SetActive(false);
            }

            // Every row starts hidden; the loop below re-activates only those that should show.
            renwu.SetActive(false);
        }

        for (int i = 0; i < renwuPrefabParent.transform.childCount; i++)
        {
            int id = int.Parse(renwuPrefabParent.transform.GetChild(i).transform.name);

            // The row at child index id is shown when renwuBean[id].xianshi is positive and moved
            // to the front once its jindu has reached Mubiao; otherwise it stays hidden.
            if (GameBean.renwuBean[id].xianshi > 0)
            {
                renwuPrefabParent.transform.GetChild(id).gameObject.SetActive(true);

                if (GameBean.renwuBean[id].jindu >= GameData.Instance.renwuObj.dataArray[id].Mubiao)
                {
                    renwuPrefabParent.transform.GetChild(id).SetAsFirstSibling();
                }
            }
            else
            {
                renwuPrefabParent.transform.GetChild(id).gameObject.SetActive(false);
            }
        }


    }

    //增加成就的预制件
    void AddChengjiuPrefab()
    {
        // Built like the task rows, but every row stays active and the reward is a single type and
        // amount.
        for (int i = 0; i < GameData.Instance.chengjiuObj.dataArray.Length; i++)
        {
            GameObject chengjiu = Instantiate(chengjiuPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // These names are the ids that chengjiuScript.Start parses from its object's name.
            chengjiu.name = chengjiuPrefabParent.transform.childCount + string.Empty;
            chengjiu.transform.parent = chengjiuPrefabParent.transform;
            chengjiu.transform.localScale = new Vector3(1, 1, 1);
            chengjiu.GetComponent<RectTransform>().localPosition = Vector3.zero;

            // Child 0's first child is the fill bar; the other child indices match the task prefab
            // layout.
            chengjiuJindutiao[i] = chengjiu.transform.GetChild(0).GetChild(0).GetComponent<Image>();
            chengjiuInfo[i] = chengjiu.transform.GetChild(1).GetComponent<Text>();
            chengjiuJiangliType[i] = chengjiu.transform.GetChild(2).GetChild(0).GetComponent<Image>();
            chengjiuJiangliNum[i] = chengjiu.transform.GetChild(2).GetChild(1).GetComponent<Text>();
            chengjiuMubiao[i] = chengjiu.transform.GetChild(3).GetComponent<Text>();
            chengjiuJinxingzhong[i] = chengjiu.transform.GetChild(4).gameObject;

            chengjiuLingqu[i] = chengjiu.transform.GetChild(5).gameObject;
            chengjiuYilingqu[i] = chengjiu.transform.GetChild(6).gameObject;


            // Initial fill uses the same jindu/Mubiao ratio as setChengjiuJindutiao.
            chengjiuJindutiao[i].fillAmount = GameBean.chengjiuBean[i].jindu * 1.0f / GameData.Instance.chengjiuObj.dataArray[i].Mubiao;
            chengjiuInfo[i].text = GameData.Instance.chengjiuObj.dataArray[i].Info;

            chengjiuJiangliType[i].sprite = jiangliTypeSprite[GameData.Instance.chengjiuObj.dataArray[i].Jianglitype];

            chengjiuJiangliNum[i].text = string.Empty + GameData.Instance.chengjiuObj.dataArray[i].Jianglinum;

            chengjiuMubiao[i].text = GameBean.chengjiuBean[i].jindu + "/" + GameData.Instance.chengjiuObj.dataArray[i].Mubiao;

            // Initial state follows setChengjiuButton's three-way rule, but rows are not reordered
            // here.
            if (GameBean.chengjiuBean[i].lingqu == 0)
            {
                if (GameBean.chengjiuBean[i].jindu >= GameData.Instance.chengjiuObj.dataArray[i].Mubiao)
                {
                    chengjiuLingqu[i].SetActive(true);
                    chengjiuYilingqu[i].SetActive(false);
                    chengjiuJinxingzhong[i].SetActive(false);
                }
                else
                {
                    chengjiuJinxingzhong[i].SetActive(true);
                    chengjiuLingqu[i].SetActive(false);
                    chengjiuYilingqu[i].SetActive(false);
                }

            }
            else
            {
                chengjiuYilingqu[i].SetActive(true);
                chengjiuJinxingzhong[i].SetActive(false);
                chengjiuLingqu[i].SetActive(false);
            }
        }
    }


    //领取活跃度奖励
    public void huoyueLingquDown(int id)
    {
        // An already claimed step does nothing; with id 2, claiming needs a huoyuedu of at least
        // 60.
        if (GameData.huoyueLingqu[id] == 0)
        {
            if (GameData.huoyuedu >= (id + 1) * 20)
            {
                Music.Instance().playSound("UI_openbox");

                GameData.huoyueLingqu[id] = 1;
                renwuIcon[id].sprite = renwuIconSprite[1];
                renwuDuihao[id].gameObject.SetActive(true);

                MyTips.Instance.openTips("奖励已领取");
                // Each reward i pairs Jianglitype[i] with Jianglinum[i]: 0 gold, 1 diamond, 2 tili
                // via setTili (clamped at 30), 3 adds to itemNum[1] and 4 to itemNum[0]; any other
                // type is skipped.
                for (int i = 0; i < GameData.Instance.huoyueObj.dataArray[id].Jianglitype.Length; i++)
                {
                    switch (GameData.Instance.huoyueObj.dataArray[id].Jianglitype[i])
                    {
                        case 0:

                            Gold.Instance.setGold(GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i]);
                            break;

                        case 1:

                            Diamond.Instance.setDiamond(GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i]);

                            break;
                        case 2:

                            Tili.Instance.setTili(GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i]);
                            break;
                        case 3:

                            GameData.itemNum[1] += GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i];
                            break;
                        case 4:

                            GameData.itemNum[0] += GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i];
                            break;

                    }
                }
                // Saved once, after all rewards and the claimed flag are applied.
                SaveData.save();
            }
            else
            {
                // Below the threshold nothing is granted; a preview is built with one line per
                // reward, using the same type codes, and shown under the step's icon at offsets 0
                // and 70.
                string jiangliTips = string.Empty;
                for (int i = 0; i < GameData.Instance.huoyueObj.dataArray[id].Jianglitype.Length; i++)
                {
                    switch (GameData.Instance.huoyueObj.dataArray[id].Jianglitype[i])
                    {
                        case 0:

                            jiangliTips += "金币+" + GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i] + "\n";
                            break;

                        case 1:

                            jiangliTips += "钻石+" + GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i] + "\n";

                            break;
                        case 2:

                            jiangliTips += "体力+" + GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i] + "\n";

                            break;
                        case 3:

                            jiangliTips += "超级护盾+" + GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i] + "\n";

                            break;
                        case 4:

                            jiangliTips += "生命守护+" + GameData.Instance.huoyueObj.dataArray[id].Jianglinum[i] + "\n";

                            break;

                    }
                }

                MyTips.Instance.openDownTips(renwuIcon[id].transform, jiangliTips, 0, 70);
            }
        }
    }


    //关闭活跃度奖励提示
    public void huoyueLingquUp()
    {
        // Closes the preview opened by huoyueLingquDown.
        MyTips.Instance.closeDownTips();
    }
}

/*
 * Drives one chengjiu list row: Start takes the row's id from its object name, then moves a
 * claimable row first and a claimed row last. lingqu grants the reward, marks the entry claimed,
 * refreshes the row through chengjiu.Instance, updates zhujiemian's hongdian and saves.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class chengjiuScript : MonoBehaviour
{

    private Transform mTransform;
    int id;

    // Use this for initialization
    void Start()
    {
        mTransform = this.transform;
        id = int.Parse(this.name);

        if (GameBean.chengjiuBean[id].jindu >= GameData.Instance.chengjiuObj.dataArray[id].Mubiao && GameBean.chengjiuBean[id].lingqu == 0)
        {
            mTransform.SetAsFirstSibling();
        }

        if (GameBean.chengjiuBean[id].lingqu == 1)
        {
            mTransform.SetAsLastSibling();
        }
    }



    // Update is called once per frame
    void Update()
    {

    }


    public void lingqu()
    {
        Music.Instance().playSound("UI_reward");

        // Jianglitype 0 pays gold and 1 pays diamond; other types pay nothing, but the entry is
        // still marked claimed.
        switch (GameData.Instance.chengjiuObj.dataArray[id].Jianglitype)
        {
            case 0:
                Gold.Instance.setGold(GameData.Instance.chengjiuObj.dataArray[id].Jianglinum);
                MyTips.Instance.openTips("金币" + GameData.Instance.chengjiuObj.dataArray[id].Jianglinum);
                break;
            case 1:
                Diamond.Instance.setDiamond(GameData.Instance.chengjiuObj.dataArray[id].Jianglinum);
                MyTips.Instance.openTips("钻石" + GameData.Instance.chengjiuObj.dataArray[id].Jianglinum);
                break;
        }
        GameBean.chengjiuBean[id].lingqu = 1;
        chengjiu.Instance.setChengjiuButton(id);

        // setChengjiuButton moves only claimable rows, so this call sends the now-claimed row to
        // the end.
        mTransform.SetAsLastSibling();

        zhujiemian.Instance.setHongdian();

        SaveData.save();
    }

}

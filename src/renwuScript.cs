/*
 * Drives one task row. Start parses the GameObject's name as its id, which indexes both
 * renwuObj.dataArray and GameBean.renwuBean. qianwang jumps to a screen by the task's Qianwang
 * value. lingqu grants the rewards, marks the task claimed and hidden, refreshes red dots and
 * reveals the follow-up task.
 */
using UnityEngine;
using DG.Tweening;

public class renwuScript : MonoBehaviour {
	private Transform mTransform;
	private int id;

	// Use this for initialization
	void Start () {
		mTransform = this.transform;
		// An object named "3" binds this row to task 3.
		id = int.Parse(this.name);
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void qianwang () {
		Music.Instance().playSound("UI_click");

		// Qianwang 1 calls back and 2 calls startGame; other values only play the click.
		if (GameData.Instance.renwuObj.dataArray[id].Qianwang == 1) {
			LobbyHUDControl.Instance.back();
		}
		else if (GameData.Instance.renwuObj.dataArray[id].Qianwang == 2) {
			LobbyHUDControl.Instance.startGame();
		}
	}

	public void lingqu () {
		string temp = string.Empty;

		Music.Instance().playSound("UI_reward");
		// Each reward is applied and also appended to one summary tip; type 2 opens its own tip
		// first as well.
		for (int i = 0; i < GameData.Instance.renwuObj.dataArray[id].Jianglitype.Length; i ++) {
			switch (GameData.Instance.renwuObj.dataArray[id].Jianglitype[i]) {
			case 0:
				Gold.Instance.setGold(GameData.Instance.renwuObj.dataArray[id].Jianglinum[i]);
				temp += "金币" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			case 1:
				Diamond.Instance.setDiamond(GameData.Instance.renwuObj.dataArray[id].Jianglinum[i]);
				temp += "钻石" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			case 2:
				Tili.Instance.setTili(GameData.Instance.renwuObj.dataArray[id].Jianglinum[i]);
				MyTips.Instance.openTips("体力" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i]);
				temp += "体力" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			case 3:
				GameData.itemNum[1] += GameData.Instance.renwuObj.dataArray[id].Jianglinum[i];
				temp += "超级护盾" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			case 4:
				GameData.itemNum[0] += GameData.Instance.renwuObj.dataArray[id].Jianglinum[i];
				temp += "生命守护" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			case 9:
				GameData.huoyuedu += GameData.Instance.renwuObj.dataArray[id].Jianglinum[i];
				// The activity bar treats 100 as full, so a total of 40 fills 0.4.
				chengjiu.Instance.huoyueTiao.DOFillAmount(GameData.huoyuedu * 1.0f / 100, 0.2f);
				temp += "活跃度" + GameData.Instance.renwuObj.dataArray[id].Jianglinum[i] + " ";
				break;
			}
		}
		MyTips.Instance.openTips(temp);
		GameBean.renwuBean[id].lingqu = 1;
		GameBean.renwuBean[id].xianshi = 0;
		chengjiu.Instance.setRenwuButton(id);
		// Moved to the end of its parent before being hidden.
		mTransform.rectTransform().SetAsLastSibling();
		this.gameObject.SetActive(false);

		zhujiemian.Instance.setHongdian();

		// A Houxuid of -1 or lower means no follow-up; otherwise that task is made visible and
		// handed to chengjiu.nextRenwu.
		if (GameData.Instance.renwuObj.dataArray[id].Houxuid > -1) {
			GameBean.renwuBean[GameData.Instance.renwuObj.dataArray[id].Houxuid].xianshi = 1;
			chengjiu.Instance.nextRenwu(GameData.Instance.renwuObj.dataArray[id].Houxuid);
		}

		SaveData.save();
	}
}

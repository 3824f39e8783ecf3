/*
 * Runs a timed tap-for-gold round before the win or lose panel. openGold pauses the level and
 * spins the pointer a full turn over five seconds, and each tap adds 50 gold and counts a click.
 * When the tween ends it calls goldTimeEnd with endType 0, and buyGold then grants the tapped
 * gold. closeGold hands off to winScript or loseScript depending on winScript.Instance.win.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class qiangjinbiScript : MonoBehaviour
{
	private static qiangjinbiScript _instance;

	public GameObject goldPanel;
	public GameObject goldClose;
	public GameObject goldStr1;
	public GameObject goldStr2;
	public GameObject goldStr3;
	public GameObject goldLingqu;
	public GameObject goldQueding;
	public Image zhizhen;
	public Text goldNumText;
	public int goldNum;
	public GameObject goldPrice;
	private int miao;
	private int dianjicishu;
	public bool open;
	public ParticleSystem baojinbi;
	private int endType;
	
	public static qiangjinbiScript Instance 
    {
        get {
            if (_instance == null) 
            {
                _instance = new qiangjinbiScript();
            }
            return _instance;
        }
    }
	
	public void Awake()
    {
        _instance = this;
    }
	
	private void Start()
    {
	}

	private void Update ()
	{
		// While the round runs, once SaveData.miao has moved past the start value and clicks reach
		// 1.5 per elapsed unit, endType 1 ends the round early; e.g. 2 units elapsed needs 3
		// clicks.
		if(goldPanel.activeSelf && !goldClose.activeSelf){
			if(SaveData.miao > miao){
				if(dianjicishu >= (SaveData.miao - miao) * 1.5f){
					endType = 1;
					goldTimeEnd();
				}
			}
		}
	}


	public void openGold(){
		LevelControl._Instance.isPause = true;
		open = true;
		miao = SaveData.miao;
		dianjicishu = 0;
		endType = 0;
		goldPanel.SetActive(true);
		goldClose.SetActive(false);
		goldStr1.SetActive(true);
		goldStr2.SetActive(false);
		goldStr3.SetActive(false);
		goldLingqu.SetActive(true);
		goldQueding.SetActive(false);
		goldPrice.SetActive(false);

		goldNum = 0;
		goldNumText.text = "x"+0;
		if(!goldClose.activeSelf){
			zhizhen.transform.DOLocalRotate(new Vector3(0,0,-360),5f,RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
		}
	}
	
	//点击金币
	public void qiangjinbi(){
		Music.Instance().playSound("UI_click");
		goldNum += 50;
		goldNumText.text = "x"+goldNum;
		dianjicishu++;
         baojinbi.Play();
	}

	//结束计时
	void goldTimeEnd(){
		if(endType == 0){
			goldClose.SetActive(true);
			goldStr1.SetActive(false);
			goldStr2.SetActive(true);
			goldLingqu.SetActive(false);
			goldQueding.SetActive(true);

			goldNumText.text = "x"+goldNum;
		}else{
			goldClose.SetActive(true);
			goldStr1.SetActive(false);
			goldStr3.SetActive(true);
			goldLingqu.SetActive(false);
			goldQueding.SetActive(true);
			goldPrice.SetActive(true);

			goldNumText.text = "x"+36000;

		}
	}


	public void buyGold(){
		Music.Instance().playSound("UI_click");
		if(endType == 0){
			Gold.Instance.setGold(goldNum);
			MyTips.Instance.openTips("金币+"+goldNum);
			closeGold();
		}else{
			SdkControl.onBilling(3);
		}
	}


	public void closeGold(){
		Music.Instance().playSound("UI_click");
		goldPanel.SetActive(false);
		if(winScript.Instance.win){
			winScript.Instance.openWin();
		}else{
			loseScript.Instance.openLose();
		}
	}
}

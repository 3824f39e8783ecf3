using UnityEngine;
using DG.Tweening;

/// <summary>
/// Redeem-code dialog; the code itself is checked by MyHttp.GetCdkKey.
/// </summary>
public class duihuan : MonoBehaviour {

    public GameObject duihuanPanel;
    public Transform duihuanObj;
    public UnityEngine.UI.Text cdkText;//cdk输入框

    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 点击兑换
    /// </summary>
    public void cdkDuihuan()
    {
        Music.Instance().playSound("UI_click");
        // Only empty text is rejected; whitespace is sent as it is.
        if (string.IsNullOrEmpty(cdkText.text))
        {
            MyTips.Instance.openTips("请输入兑换码！");
            return;
        }else{//执行兑换动作
            // Runs on this component, so disabling the panel's object would stop the request
            // coroutine.
            StartCoroutine(MyHttp.Instance.GetCdkKey(cdkText.text));
        }
    }
    /// <summary>
    /// 打开兑换奖励窗口
    /// </summary>
    public void OpenDuihuan()
    {
        duihuanPanel.SetActive(true);
        // Opening always starts from zero scale so the pop-in tween plays the same way each time.
        duihuanObj.localScale = Vector3.zero;
        duihuanObj.DOScale(1, 0.3f).SetEase(Ease.InOutSine);
    }
    /// <summary>
    /// 关闭兑换奖励窗口
    /// </summary>
    public void CloseDuihuan()
    {
        Music.Instance().playSound("UI_click");
        // The panel stays active until the shrink tween completes.
        duihuanObj.DOScale(0, 0.3f).SetEase(Ease.InOutBack).OnComplete(CloseDuihuan1);

    }
    /// <summary>
    /// 关闭兑换界面
    /// </summary>
    private void CloseDuihuan1()
    {
        duihuanPanel.SetActive(false);
    }
}

/*
 * Shows and hides a panel with scale tweens. openKefu activates it and bounces its content up from
 * zero; closeKefu shrinks it over 0.3 s and only deactivates the panel in closeKefu1 once that
 * tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class kefu : MonoBehaviour {
	private static kefu _instance;
	public static kefu Instance	  {
		get		  {
			if (_instance == null)	  
				_instance = new kefu();
			return _instance;
		}
	}
	public GameObject kefuPlane;
	public Transform kefuObj;

	public void Awake () {
		_instance = this;
	}

	// Use this for initialization
	void Start () {
	
	}

	public void openKefu () {
		kefuPlane.SetActive(true);
		kefuObj.localScale = Vector3.zero;
		kefuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
	}

	public void closeKefu () {
		Music.Instance().playSound("UI_click");
		kefuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeKefu1);
	}
	
	private void closeKefu1 () {
		kefuPlane.SetActive(false);
	}
}

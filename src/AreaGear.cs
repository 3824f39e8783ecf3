using UnityEngine;
using DG.Tweening;

/// <summary>
/// The electric area of an ElectricGenerator: grows to scale over scaleDuration after delay,
/// looping as loops and loopType say, resting interval seconds between rounds (collider off then
/// when isInIntervalDisable).
/// </summary>
public class AreaGear : MonoBehaviour {

	public Ease easeType = Ease.OutQuad;
	public LoopType loopType = LoopType.Yoyo;
	public int loops = -1;
	public Vector3 scale = Vector3.one * 3;
	public float scaleDuration = 3f;
	public float delay = 0.0f;
	public float interval = 0.0f;
	public bool isInIntervalDisable = false;
	public float nextTime = 0.0f;
	public float lastTime = 0.0f;

	void Start()
	{
		transform.localScale = Vector3.zero;
		grow();
	}

	void grow()
	{
		lastTime = Time.time;
		nextTime = lastTime + delay + scaleDuration * (loops < 0 ? 1 : loops) + interval;
		setColliderOn(true);
		Tweener t = transform.DOScale(scale, scaleDuration).SetEase(easeType).SetDelay(delay);
		if (interval > 0) {
			t.SetLoops(loopType == LoopType.Yoyo ? 2 : 1, loopType).OnComplete(rest);
		} else {
			t.SetLoops(loops, loopType);
		}
	}

	void rest()
	{
		if (isInIntervalDisable) {
			setColliderOn(false);
		}
		Invoke("grow", interval);
	}

	void setColliderOn(bool on)
	{
		Collider c = GetComponent<Collider>();
		if (c != null) {
			c.enabled = on;
		}
	}
}

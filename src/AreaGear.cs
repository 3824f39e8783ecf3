using UnityEngine;
using DG.Tweening;

/// <summary>
/// The electric area an ElectricGenerator spawns: it appears after delay and grows to scale over
/// scaleDuration, looping as loops and loopType say. With an interval it rests that long after
/// each step, its collider off meanwhile when isInIntervalDisable is set.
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

	private Tween tween;
	private bool isInInterval;

	void Start () {
		transform.localScale = Vector3.zero;
		tween = transform.DOScale(scale, scaleDuration).SetEase(easeType).SetLoops(loops, loopType).SetDelay(delay)
			.OnStepComplete(StepDelay);
	}

	void Update () {
		if (isInInterval && Time.time >= nextTime) {
			isInInterval = false;
			GetComponent<Collider>().enabled = true;
			tween.Play();
		}
	}

	private void StepDelay () {
		if (interval <= 0) {
			return;
		}
		lastTime = Time.time;
		nextTime = lastTime + interval;
		isInInterval = true;
		tween.Pause();
		if (isInIntervalDisable) {
			GetComponent<Collider>().enabled = false;
		}
	}
}

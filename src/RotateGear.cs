/*
 * Spins the object around its local Z axis in relative steps with DOTween and waits interval
 * seconds after each step. It freezes the tween through timeScale while the level is paused, and
 * pauses it while the object is disabled.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RotateGear : MonoBehaviour {
    public Ease easeType = Ease.InOutQuad;
    public LoopType loopType = LoopType.Yoyo;

    public int loops = -1;
    public float rotateAngle = 180f;

    public float rotateSpeed = 90f;

    public float delay;

    public float interval;

    private Transform myTransform;
    private Tween tween;
    private bool init;

    private bool isMove = true;

    private void Awake() {
        myTransform = transform;
    }

    private void Start() {
        init = true;
        // SetSpeedBased makes rotateSpeed degrees per second, so 180 degrees at 90 takes 2 seconds
        // per step. loops of -1 repeats without end.
        tween = myTransform.DOLocalRotate(new Vector3(0, 0, rotateAngle), rotateSpeed).SetRelative().SetSpeedBased().SetLoops(loops, loopType)
                .SetEase(easeType).SetDelay(delay)
                .OnStepComplete(this.StepDelay);
    }

    void Update()
    {
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            if(tween!=null && isMove)
            {
                tween.timeScale = 0;
                isMove = false;
            }
            return;
        }
        else
        {
            if (!isMove)
            {
                tween.timeScale = 1;
                isMove = true;
            }
        }
    }

    private void StepDelay() {
        StartCoroutine(StepDelayCoroutine());
    }

    private IEnumerator StepDelayCoroutine() {
        tween.Pause();
        yield return new WaitForSeconds(interval);
        tween.Play();
    }

    private void OnDestroy() {
        tween.Kill();
    }

    private void OnDisable()
    {
        tween.Pause();
    }


    private void OnEnable()
    {
        // init stays false until Start has built the tween, so an enable before Start leaves the
        // tween alone.
        if (init)
        {
            tween.Play();
        }
    }
}

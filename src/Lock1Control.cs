/*
 * Pressure plate that opens linked organs while tagged objects stand on it. Objects tagged Player,
 * Box1, SnowBall or Scene_SafeStone are tracked in onPlate, and each entry presses the plate down.
 * After that tween it activates every target, except the first time with isLook and showTarget
 * set, when it hands off to the camera instead. In Countdown mode the targets close after
 * countdownTimeMax seconds of an empty plate, in Out mode as soon as it empties, and in Normal
 * mode never from here.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class Lock1Control : OrganBase {
    float countdownTime = 4.0f;
    public Type myType = Type.Normal;
    public float countdownTimeMax=4.0f;
    public ParticleSystem smoke;

    public enum Type {
        Normal,
        Countdown,
        Out
    };

    public Transform item;
    public GameObject[] target;
    int showCount = 0;
    public Transform showTarget;
    public bool isLook;

    List<GameObject> onPlate = new List<GameObject>();
    public void Update() {
        // An object destroyed on the plate never sends its exit, so it is dropped here.
        onPlate.RemoveAll(o => o == null);
        switch (myType) {
            case Type.Normal:

                break;
            case Type.Countdown:
                if (isActivation && (onPlate.Count == 0) && !BearCameraController.isCamLookOrgan) {
                    // The countdown only runs while the plate is empty and the camera is not
                    // showing an organ; time already counted is kept if something steps back on.
                    countdownTime -= Time.deltaTime;
                    if (countdownTime <= 0) {
                        countdownTime = countdownTimeMax;
                        isActivation = false;
                        item.DOLocalMoveY(0.17f, 0.2f).OnComplete(lookTargetClose);
                    }
                }
                break;
            case Type.Out:
                if (isActivation && (onPlate.Count == 0)) {
                    isActivation = false;
                    item.DOLocalMoveY(0.17f, 0.2f).OnComplete(lookTargetClose);
                }
                break;
            default:
                break;
        }
        bool isFristPlayer = false;
        // Keeps at most one Player entry: on finding a second one it is removed and the scan
        // stops, so one extra entry goes per frame. Example: [Player, Box1, Player] loses one
        // Player entry.
        for (int i = 0; i < onPlate.Count; i++) {

            if ("Player" == onPlate[i].tag) {
                if (isFristPlayer) {
                    onPlate.Remove(onPlate[i]);
                    break;
                }
                isFristPlayer = true;

            }
            if ("Box1" == onPlate[i].tag) {
            }
        }
    }

    public void OnTriggerEnter(Collider other) {
        if (other.tag == "Player" || other.tag == "Box1" || other.tag == "SnowBall" || other.tag == "Scene_SafeStone") {
            onPlate.Add(other.gameObject);

            item.DOLocalMoveY(-0.17f, 0.2f).OnComplete(lookTarget);
            if (smoke) {
                smoke.Stop();
                smoke.Play();
                Music.Instance().playSound("trap_yaban");
            }
        }
    }


    public void OnTriggerExit(Collider other) {
        if (other.tag == "Player" || other.tag == "Box1" || other.tag == "SnowBall" || other.tag == "Scene_SafeStone") {
            onPlate.Remove(other.gameObject);
        }
    }
    private void lookTarget() {

        if (isLook) {
            // showCount moves from 0 to 1 on the first opening camera look and from 1 to 2 on the
            // first closing one. After that the plate activates and deactivates its targets
            // directly.
            if (showCount == 0 && showTarget != null) {
                showCount++;
                BearCameraController.Instance.isOpenOrgan = true;
                BearCameraController.Instance.lookOrganTargetAction(showTarget, this);
            } else {
                activation();
            }
        } else {
            activation();
        }

    }
    void lookTargetClose() {
        if (isLook) {
            if (showCount == 1 && showTarget != null) {
                showCount++;
                BearCameraController.Instance.isOpenOrgan = false;
                BearCameraController.Instance.lookOrganTargetAction(showTarget, this);
            } else {
                deactivation();
            }
        } else {
            deactivation();
        }
    }
    public override void activation() {
        for (int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setActivation();
        }
        isActivation = true;
    }

    public override void deactivation() {
        for (int i = 0; i < target.Length; i++) {
            target[i].GetComponent<OrganBase>().setDeactivation();
        }
    }

    void OnDestroy() {

    }

}

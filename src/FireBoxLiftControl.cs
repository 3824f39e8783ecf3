/*
 * Moves a platform back and forth between its start A and B, which is A plus Offset. Chained
 * DOTween moves of liftTime seconds each wait liftDelayTime, then call the opposite move on
 * completion. Auto lifts begin toward B in Start. Organ lifts wait for setActivation, which starts
 * the cycle only if it is not already running. setDeactivation pauses the transform's tweens and
 * clears the flag.
 */
using UnityEngine;
using DG.Tweening;

public class FireBoxLiftControl : OrganBase
{

    public enum LiftType
    {
        auto, organ
    }
    public float liftTime = 5;
    public Vector2 Offset;
    public float liftDelayTime = 1; //停留时间

    public LiftType liftType;
    public OrganBase[] items;

    public Ease actions = Ease.InOutQuad;

    private Vector3 A_Position;
    private Vector3 B_Position;
    private bool isBack;
    private bool isActivationLift;
    // Use this for initialization
    void Start()
    {
        A_Position = transform.position;
        // Only x and y are offset; e.g. A at (0,0,0) with Offset (3,2) gives B at (3,2,0).
        B_Position = transform.position; 
        B_Position.x += Offset.x;
        B_Position.y += Offset.y;
        IniFunc();
    }

    public void IniFunc()
    {
        switch (liftType)
        {
            case LiftType.auto:
                isActivationLift = true;
                moveToB();
                break;
            case LiftType.organ:
                isActivationLift = false;
                break;
            default:
                break;
        }
    }

    private void moveToB()
    {
        // The delay comes before each leg, so the lift rests liftDelayTime at each end.
        gameObject.transform.DOMove(B_Position, liftTime).SetEase(actions).OnComplete(moveToA).SetDelay(liftDelayTime);
    }

    private void moveToA()
    {
        gameObject.transform.DOMove(A_Position, liftTime).SetEase(actions).OnComplete(moveToB).SetDelay(liftDelayTime);
    }

    public override void setActivation()
    {
        if (!isActivationLift)
        {
            isActivationLift = true;
            // An organ lift still sits at A, so this first leg moves nowhere for liftTime before
            // heading to B.
            moveToA();
        }
    }

    public override void setDeactivation()
    {
        // The tweens are paused, not killed.
        transform.DOPause();
        isActivationLift = false;
    }
}

/*
 * A falling stone trap driven by an integer state in Update. It waits at its start position, is
 * shaken by a DOTween punch when activated, then falls with growing speed until it touches a
 * Map-tagged collider. After resting for waitTimeMax seconds it rises back to the start. Touching
 * the player before it lands deals trap damage and counts a trap hit. setPause blocks new
 * activations but does not stop a drop already under way.
 */
using UnityEngine;
using DG.Tweening;

public class StoneController : MonoBehaviour
{
    public int m_attack;
    public Transform downPostion;
    public Vector3 dirVec = Vector3.down;
    private Vector3 initPosition = Vector3.zero;

    public float speedUp = 1.5f;
    private float dropSpeed;
    private float dropSpeedMax = 100f;
    public float upSpeed = 1f;
    public float shakeTime = 0.3f;
    public Vector3 shakePower = new Vector3(0.3f, 0, 0);

    public float waitTimeMax = 1f;

    private int state = 0;//-1震动，0准备状态，1坠落中，2落地停留，3上升，4暂停
    private float waitTime = 0f;

    private bool isPause;
    private bool isActivation = false;   

    public void Start()
    {
    }

    public void Awake()
    {
        // A Rigidbody with all constraints frozen is added when missing, because Unity reports
        // trigger contacts only when one collider has a Rigidbody. Motion is driven through the
        // transform instead.
        tag = TagLayerManager.Tag_Scene_DropOrgan;
        if (GetComponent<Rigidbody>() == null)
        {
            Rigidbody rigibody = gameObject.AddComponent<Rigidbody>();
            rigibody.constraints = RigidbodyConstraints.FreezeAll;
        }
        // startDrop and the rise both return the stone to this spot.
        initPosition = transform.position;

        // This needs PigData.instance to be assigned already, which depends on PigData's Awake
        // running first.
        m_attack = PigData.instance.GetOrganAtt();
    }

    public void Update()
    {
        switch (state)
        {
            case 0://准备状态
                dropSpeed = 0f;
                break;
            case 1://坠落中
                // Speed grows per frame, not per second: at 1.5 per frame it reaches the cap of
                // 100 after 67 frames.
                dropSpeed += speedUp;
                if (dropSpeed >= dropSpeedMax)
                {
                    dropSpeed = dropSpeedMax;
                }
                transform.position += (dirVec * dropSpeed)* Time.deltaTime;
                break;
            case 2:
                dropSpeed = 0f;
                waitTime += Time.deltaTime;
                if (waitTime >= waitTimeMax)
                {
                    state = 3;
                    waitTime = 0f;
                }
                break;
            case 3://上升状态
                transform.position = Vector3.MoveTowards(transform.position, initPosition, upSpeed * Time.deltaTime);
                // Exact equality works here because MoveTowards returns the target itself once it
                // is within one step.
                if (transform.position == initPosition)
                {
                    state = 0;
                }
                break;
            case 4://暂停状态
                break;

            default:
                break;

        }


    }

    public void setActivation()
    {
        if (isPause) return;
        // Activation only happens from state 0, so repeated calls during the shake (-1) or the
        // fall cannot restart it.
        if (state == 0)
        {
            state = -1;
            transform.DOPunchPosition(shakePower, shakeTime, 10, 1f, false).SetEase(Ease.Linear).OnComplete(startDrop);
        }
            
    }

    public void setDesactivation()
    {
        isActivation = false;
    }

    public void OnTriggerEnter(Collider other)
    {    
        if (other.CompareTag(TagLayerManager.Tag_Map))
        {
            if (state == 1)
            {
                state = 2;
                camShake();
            }
        }
        else if (other.CompareTag(TagLayerManager.Tag_Player))
        {
            // States -1, 0 and 1 hurt the player; a resting or rising stone does not.
            if (state < 2)
            {
                Bear0Controller pig = other.gameObject.GetComponent<Bear0Controller>();
                Attack(pig);
            }
            
        }
    }

    public void setPlay()
    {
        isPause = false;
    }

    public void setPause()
    {
        isPause = true;
        setDesactivation();
    }

    private void Attack(Bear0Controller pig)
    {
        pig.UnderAttack(m_attack);

        GameRunSetting.setNum_XianJingHit();
    }

    private void camShake()
    {
        BearCameraController.Instance.shakeCam();
    }

    private void startDrop()
    {
        // The stone snaps back to its start before falling, removing any offset the punch may have
        // left.
        transform.position = initPosition;
        state = 1;
    }
}

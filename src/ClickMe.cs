/*
 * A lobby model that spins around its vertical axis as the mouse is dragged and idles through its
 * animation clips. Half a second after each enable it queues clip 1, and every four seconds it
 * cross-fades to clip 2 and then back to clip 1. A short tap plays the selected hero's sound and
 * the same clip 2 sequence.
 */
using UnityEngine;

public class ClickMe : MonoBehaviour
{
    private Animation anim;
    private float xpower;
    public AnimationClip[] clips;
    private Transform mTransform;
    private float timer = 0f;
    private bool nextPlay;
    private float idleTimer = 0f;
    private float clickTimer = 0f;
    private bool canPlay;
    
    void Awake()
    {
        mTransform = transform;
        anim = GetComponent<Animation>();
    }
    void Update() {
        timer += Time.deltaTime;
        // nextPlay limits this to once per enable; OnDisable clears timer and nextPlay, so
        // re-enabling repeats it, while idleTimer carries over.
        if (timer >= 0.5f && !nextPlay)
        {
            nextPlay = true;
            anim.PlayQueued(clips[1].name);
        }
        idleTimer += Time.deltaTime;
        if (idleTimer >= 4f)
        {
            anim.CrossFade(clips[2].name);
            anim.CrossFadeQueued(clips[1].name);
            idleTimer = 0f;
        }
    }
    void OnDisable()
    {
        timer = 0f;
        nextPlay = false;
    }
    public void OnMouseDown()
    {
        xpower = Input.mousePosition.x;
    }
    public void OnMouseUp()
    {
        // canPlay starts false, so the very first release only arms it; a later release plays only
        // if the press did not last 0.2 s.
        if (canPlay)
        {
            switch (LobbyHUDControl.Instance.heroID)
            {
                case 0:
                    Music.Instance().playSound("bear1Sound");
                    break;
                case 1:
                    Music.Instance().playSound("bear2Sound");
                    break;
                case 2:
                    Music.Instance().playSound("bear3Sound");
                    break;
                case 3:
                    Music.Instance().playSound("bear4Sound");
                    break;
                case 4:
                    Music.Instance().playSound("bear5Sound");
                    break;
            }
            anim.CrossFade(clips[2].name);
            anim.CrossFadeQueued(clips[1].name);
            idleTimer = 0f;
        }
        canPlay = true;
        clickTimer = 0f;
    }
    public void OnMouseDrag()
    {
        clickTimer += Time.deltaTime;
        // clickTimer builds up on every frame the press is held and is zeroed only on release, so
        // a hold of 0.2 s or more counts as a drag, not a tap.
        if (clickTimer >= 0.2f)
        {
            canPlay = false;
        }
        if (xpower != Input.mousePosition.x)
        {
            // One degree per pixel, turning opposite to the mouse: moving from x 100 to x 90 gives
            // powerX 10 and adds 10 degrees of Y rotation.
            var powerX = xpower - Input.mousePosition.x;
            mTransform.rotation = Quaternion.Euler(mTransform.rotation.eulerAngles + Vector3.up * powerX);
        }
        xpower = Input.mousePosition.x;
    }
}

/*
 * Runs a scripted character through five steps in Update, using its Animation clips in order and
 * moving it with a CharacterController. First it idles for idleTimer seconds. Next it plays the
 * second clip to its end, then walks forward. The first trigger it enters starts a jump, and after
 * landing the last clip plays. Start stores the clip names in the Animation's enumeration order,
 * and the steps use indexes 0 to 5 of that list.
 */
using UnityEngine;

public class PlayerCover : MonoBehaviour
{
    public float speed = 5;

    public float jumpSpeed = 10;

    public float gravity = 10;
    private Animation anim;
    private CharacterController controller;
    private Transform myTransform;
    public float idleTimer;
    private int index;
    private float timer;
    private string[] animClips;
    private bool isPlay;
    private bool isInTrigger;
    private float moveSpeed;
    private bool isJumpOver;
    private Vector3 moveDirection;
    // Use this for initialization

    void Start()
    {
        anim = GetComponent<Animation>();
        controller = GetComponent<CharacterController>();
        myTransform = transform;
        int clipCount = anim.GetClipCount();
        int i = 0;
        animClips = new string[clipCount];
        // The index of each clip in this order is what the steps below use: idle 0, second clip 1,
        // walk 2, jump 3 then 4, landed 5.
        foreach (AnimationState item in anim)
        {
            animClips[i] = item.name;
            i++;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        switch (index)
        {
            case 0:
                if (!isPlay)
                {
                    anim.CrossFade(animClips[0]);
                    isPlay = true;
                    moveSpeed = 0;
                }
                timer += Time.deltaTime;
                // When idleTimer is 0, the idle step ends on its first frame.
                if (timer >= idleTimer)
                {
                    timer = 0f;
                    index = 1;
                    isPlay = false;
                }
                break;
            case 1:
                if (!isPlay)
                {
                    anim.CrossFade(animClips[1]);
                    isPlay = true;
                    moveSpeed = 0;
                }
                // Step 1 moves on only once the clip has finished playing.
                if (!anim.isPlaying)
                {
                    index = 2;
                    isPlay = false;
                }
                break;
            case 2:
                if (!isPlay)
                {
                    // isPlay is not set here, so the crossfade and facing are applied again every
                    // frame until a trigger changes the step.
                    anim.CrossFade(animClips[2]);
                    moveSpeed = speed;
                    // Movement follows transform.forward, so this 120-degree yaw sets the walking
                    // direction.
                    transform.eulerAngles = new Vector3(0, 120, 0);
                }
                break;

            case 3:

                if (!isPlay)
                {
                    anim.CrossFade(animClips[3]);
                    // Clip 4 is queued to play after clip 3 ends.
                    anim.CrossFadeQueued(animClips[4]);
                    isPlay = true;
                    transform.eulerAngles = new Vector3(0, 163, 0);
                }
                timer += Time.deltaTime;
                // Step 3 ends only when the controller reports grounded and at least 0.5 seconds
                // have passed since the trigger reset timer.
                if (controller.isGrounded && timer >= 0.5f)
                {
                    index = 4;
                    isPlay = false;
                }
                break;

            case 4:
                if (!isPlay)
                {
                    anim.CrossFade(animClips[5]);
                    isPlay = true;
                }
                break;
        }
        // Horizontal velocity is rebuilt from facing and moveSpeed each frame. The last vertical
        // speed is kept, so gravity builds up over time: with gravity 10 at 60 frames per second,
        // y drops by about 0.17 each frame.
        moveDirection = myTransform.forward * moveSpeed + new Vector3(0, moveDirection.y, 0);
        // isJumpOver lets the upward jump speed be applied only once.
        if (index == 3 && !isJumpOver)
        {
            isJumpOver = true;
            moveDirection.y = jumpSpeed;
        }
        moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
    }

    private void OnTriggerEnter(Collider col)
    {
        // isInTrigger is never reset, so only the first trigger entry starts the jump.
        if (!isInTrigger)
        {
            index = 3;
            isPlay = false;
            isInTrigger = true;
            timer = 0f;
        }
    }
}

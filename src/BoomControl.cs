/*
 * Trap that explodes once after the player touches it. A "Player" collider entering the trigger
 * while not paused is stored, and the "m4_boom1" clip starts. Update waits for that clip to stop,
 * then boom runs. It damages the player only if they are still within attRadius of centerPosition,
 * spawns the effect and destroys the trap. The state field only moves from 0 to 1 to 2, so the
 * explosion happens once.
 */
using UnityEngine;

public class BoomControl : OrganBase
{
    public Animation animation;
    public int att;
    public Transform centerPosition;
    public GameObject effectBoom;
    public float attRadius = 2f;

    private int state;
    private Bear0Controller player;
    private bool isPause;

    public void OnDrawGizmos()
    {
        if (centerPosition == null)
        {
            return;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(centerPosition.position, attRadius);
    }

    public void Start()
    {
        // Any att value set in the inspector is replaced here by the shared organ damage.
        att = PigData.instance.GetOrganAtt();
    }

    public void Update()
    {
        // State 1 is set only by PlayerEnter. Moving to 2 before calling boom keeps later frames
        // from exploding again while the destroyed object lingers until the end of the frame.
        if (state == 1 && !animation.isPlaying)
        {
            state = 2;
            boom();
        }

    }

    public void OnTriggerEnter(Collider other)
    {
        if (!isPause && other.CompareTag("Player"))
        {
            player = other.gameObject.GetComponent<Bear0Controller>();

            PlayerEnter();
        }
    }

    internal void PlayerEnter()
    {
        state = 1;
        animation.CrossFade("m4_boom1", 0.1f);
    }
    private void boom()
    {
        // Distance is measured when the clip ends, not on entry, so a player who walked out of
        // attRadius in the meantime takes no damage.
        if (Vector3.Distance(player.transform.position, centerPosition.position) <= attRadius)
        {
            attPlayer();

        }
        GameObject boomEffect = GameObject.Instantiate(effectBoom);
        boomEffect.transform.position = transform.position + Vector3.up * 0.5f;
        // The effect has its own 1.5 s lifetime and outlives the trap that spawned it.
        Destroy(boomEffect, 1.5f);
        Destroy(gameObject);
        Music.Instance().playSound("JG_zibao");
    }
    private void attPlayer()
    {
        player.UnderAttack(att);
        GameRunSetting.setNum_XianJingHit();
    }

    public override void setPause()
    {
        isPause = true;
    }

    public override void setPlay()
    {
        isPause = false;
    }
}

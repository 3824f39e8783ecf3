/*
 * Makes a breakable wall. The wall reacts only when the current player controller is a
 * PigChaoRenController and a collider tagged PlayerAttack enters its trigger. It then hides
 * itself, plays its debris particles, counts the event and plays a sound. Once the particles
 * finish, it destroys its parent object.
 */
using UnityEngine;
using System.Collections;

public class WallController : MonoBehaviour
{
    public ParticleSystem suikuai;

    public GameObject wallItem;
    private BoxCollider[] boxCollider;
    private MeshRenderer render;
    public BoxCollider boxOther;

    // Use this for initialization
    void Start()
    {
        // Collects every BoxCollider on this object, since the wall may use several.
        boxCollider = GetComponents<BoxCollider>();
        render = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 墙壁被攻破
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        PigChaoRenController chaorenqiang = GameManager.CurPigController as PigChaoRenController;
        if( chaorenqiang == null )
        {
            return;
        }

        if ( other.tag == "PlayerAttack" )
        {
            // Disabling first makes the wall vanish and stops further triggers while the particles
            // play.
            disableComponents();

            // Stop before Play restarts the effect from the beginning.
            suikuai.Stop();
            suikuai.Play();

            StartCoroutine(deleteItem());

            GameRunSetting.setNum_findWeiZhiQuYu();
            Music.Instance().playSound("kill_barrel");
        }
    }

    void disableComponents()
    {
        for (int i = 0; i < boxCollider.Length; i++)
        {
            boxCollider[i].enabled = false;
        }
        if (boxOther != null)
        { boxOther.enabled = false; }
        render.enabled = false;
    }

    IEnumerator deleteItem()
    {
        float delayTime = suikuai.duration;
        yield return new WaitForSeconds(delayTime + 0.1f);
        // Waits the particle duration plus 0.1 s, then removes the parent so the whole wall item
        // goes, not just this child.
        Destroy(transform.parent.gameObject);
    }
}

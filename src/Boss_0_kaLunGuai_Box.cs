/*
 * Starts the first boss fight the first time the player enters this trigger, and reopens the arena
 * later. A step counter goes 0 (waiting), 1 (fight started), 2 (organs reactivated by openShiMen),
 * and only step 0 reacts to a trigger, so the boss prefab is spawned once. The static instance
 * gives other code a way to call openShiMen.
 */
using UnityEngine;

public class Boss_0_kaLunGuai_Box : MonoBehaviour
{
	public GameObject boss_kaLun;
    private bool isCreat;
    public OrganBase[] organBs;//盒子类型

	public static Boss_0_kaLunGuai_Box instance;

	private int step = 0;

    public Vector3 LockOnCamera = new Vector3(9, 9, -25);


    public void Awake()
    {
        instance = this;
    }

    public void OnTriggerEnter(Collider other)
    {
        switch (step)
        {
            case 0:
                if (other.tag == "Player")
                {
                    setCreatBoss();
                }
                break;

            case 1:

                break;

            case 2:

                break;
        }
    }


    private void setCreatBoss()
    {
        isCreat = true;
        //镜头到boss战 白屏 
        BearCameraController.Instance.lookBossWar(LockOnCamera); //cam 锁定
        gameUiScript.Instance.uiMoveOut();

        GameObject bossobj = Instantiate(boss_kaLun);
        // The boss component must be on the spawned prefab's second child (index 1). It is
        // activated before its entry coroutine is started, because Unity cannot start a coroutine
        // on an inactive object.
        Boss_0_KaLunGuai kalunguai = bossobj.transform.GetChild(1).GetComponent<Boss_0_KaLunGuai>();
        kalunguai.gameObject.SetActive(true);
        kalunguai.StartCoroutine(kalunguai.set_JoinGame());
        for (int i = 0; i < organBs.Length; i++)
        {
            organBs[i].setDeactivation();
        }
        step = 1;
    }

    public void openShiMen()
    {
        for (int i = 0; i < organBs.Length; i++)
        {
            organBs[i].setActivation();
        }
        step =2;
    }
}

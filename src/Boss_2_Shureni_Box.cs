/*
 * Starts the fight with the placed Boss2_shuren the first time the player enters this trigger. It
 * locks the camera on obj, hides the game UI, starts the boss's entry coroutine and deactivates
 * the organs until openShiMen reactivates them. The step counter (0, 1, 2) ensures that only the
 * first entry does anything.
 */
using UnityEngine;

public class Boss_2_Shureni_Box : MonoBehaviour
{
    public GameObject obj;
    public Boss2_shuren boss;
    public OrganBase[] organBs;

    public static Boss_2_Shureni_Box instance;

    private int step = 0;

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
        //镜头到boss战 白屏 
        BearCameraController.Instance.lookBossWar(obj.transform.position);//cam 锁定

        gameUiScript.Instance.uiMoveOut();

        // A missing boss still locks the camera and deactivates the organs.
        if (boss != null)
        {
            boss.StartCoroutine(boss.set_JoinGame());
        }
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
        step = 2;
    }
}

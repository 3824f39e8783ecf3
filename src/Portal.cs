/*
 * While the player stays in this trigger in the IDLE or RUN state, the portal switches it to WIN
 * and calls faceToPlayer. It then sets the camera's isEnd flag and plays the win sound. After two
 * seconds it opens the win screen.
 */
using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {

            Bear0Controller pig = other.gameObject.GetComponent<Bear0Controller>();
            // Once the state is WIN, later OnTriggerStay calls fail this check, so the coroutine
            // starts only once.
            if (pig.FSM.CurrentStateName == U_STATE.IDLE || pig.FSM.CurrentStateName == U_STATE.RUN)
            {
                pig.FSM.ChangeState(U_STATE.WIN);
                pig.faceToPlayer();
                StartCoroutine(returnToChooseMapScene());
            }
        }
    }

    IEnumerator returnToChooseMapScene()
    {
        BearCameraController.Instance.isEnd = true;
        Music.Instance().playSound("sd_winhv");
        yield return new WaitForSeconds(2);
        Debug.Log("Entering portal start loading: MapScene");
        winScript.Instance.openWin();
    }
}

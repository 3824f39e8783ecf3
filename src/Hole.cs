/*
 * When the player enters this trigger, it sets the camera's isPigDropInHole flag and deals atk
 * damage to the current hero. One second later it clears the flag and puts the hero one unit above
 * the current checkpoint. Checkpoint.CurrentCheckpoint must already be set by then.
 */
using UnityEngine;
using System.Collections;

//悬崖
public class Hole : MonoBehaviour {

    [Header("悬崖费血数")]
    public int atk = 20;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            BearCameraController.Instance.isPigDropInHole = true;

            //扣血；
            GameManager.CurPigController.UnderAttack(atk);

            StartCoroutine(resetToCheckpoint());
        }
    }

    IEnumerator resetToCheckpoint()
    {
        yield return new WaitForSeconds(1);
        BearCameraController.Instance.isPigDropInHole = false;

        GameManager.CurPigController.transform.position = Checkpoint.CurrentCheckpoint.transform.position + new Vector3(0, 1, 0);
    }
}

/*
 * Drops a timed shower of coins once play is called. Every onceWait seconds it asks the pool
 * manager to add onceMoveny at one of the moneyPoint transforms, and it destroys itself after num
 * drops. timeWait starts at 0, so the first drop comes on the first frame.
 */
using UnityEngine;

public class BossMoney : MonoBehaviour {
    public static BossMoney instance;
    private float timeWait;
    public Transform[] moneyPoint;
    private bool isPlay;
    public int onceMoveny=400;
    public int num=10;
    public float onceWait=0.3f;
	// Use this for initialization
     public void Awake()
    {
        instance = this;
    }
    public void play()
    {
        isPlay = true;
    }
	// Update is called once per frame
	void Update () {
        if (isPlay)
        {
            timeWait -= Time.deltaTime;
            if (timeWait <= 0)
            {
                timeWait =onceWait;
                // The point index cycles downward: with 3 points and num 10, drops land at points
                // 1, 0, 2, 1 and so on.
                Obj_poolManager.instance.addJinBi(moneyPoint[num % moneyPoint.Length].position,onceMoveny);
                num--;
                if (num <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
	}
}

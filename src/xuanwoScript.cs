/*
 * Pulses a UI element without end: on its first Update it scales to 1.2 over 0.3 s, then to 0.7.
 * The end of each tween starts the other.
 */
using UnityEngine;
using DG.Tweening;

public class xuanwoScript : MonoBehaviour {

	private Transform mTransform;
	private int id;
	private bool isStarted;
	// Use this for initialization
	void Start () 
	{
		mTransform=transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isStarted)
		{
			setXiao();
			isStarted=true;
		}
	}
	void  setXiao()
	{
		mTransform.rectTransform().DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f).OnComplete(setDa);
	}
	void setDa()
	{
		mTransform.rectTransform().DOScale(new Vector3(0.7f,0.7f,1f), 0.3f).OnComplete(setXiao);
	}
}

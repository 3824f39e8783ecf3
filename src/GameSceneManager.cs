using UnityEngine;

/// <summary>
/// An empty component. Attaching it adds no behaviour.
/// </summary>
public class GameSceneManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;
using DG.Tweening;

/// <summary>
/// Empty behaviour.
/// </summary>
public class Bullet_poolManager : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}

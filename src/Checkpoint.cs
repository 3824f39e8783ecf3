using UnityEngine;

/// <summary>
/// Remembers the last checkpoint reached, used as the respawn point
/// </summary>
public class Checkpoint : MonoBehaviour
{
    // Static instance of the current checkpoint
    public static Checkpoint CurrentCheckpoint;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Any collider that enters sets this as the respawn point, not only the player. The last
    /// checkpoint entered wins.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Activated a checkpoint!");
        // Set this game object as the characters new respawn point
        CurrentCheckpoint = this;
    }
}

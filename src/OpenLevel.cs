/*
 * Opens the level-info panel for the level whose index is this object's name, parsed once in
 * Start.
 */
using UnityEngine;

public class OpenLevel : MonoBehaviour
{
    private Transform mTransform;
    private int id;
    // Use this for initialization
    void Start()
    {
        mTransform = this.transform;
        id = int.Parse(this.name);
    }

    public void open()
    {
        LevelScript.Instance.OpenLevelPanel(id);
    }
}

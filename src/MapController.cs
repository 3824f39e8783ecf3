using UnityEngine;

/// <summary>
/// Empty marker component for a map object.
/// </summary>
public class MapController : MonoBehaviour
{

    public MapController()
    {
    }

    // Use this for initialization
    void Start()
    {

    }
}

/*
 * Empty MonoBehaviour that holds only an explicit parameterless constructor.
 */
using UnityEngine;

public class SelectLevelController : MonoBehaviour {

	public SelectLevelController()
    {

    }

}

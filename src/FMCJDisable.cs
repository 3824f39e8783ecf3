/*
 * Hides its own GameObject by deactivating it when DisableObject is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class FMCJDisable : MonoBehaviour {

    void DisableObject()
    {
        gameObject.SetActive(false);
    }
}

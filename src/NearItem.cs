/*
 * Registers its GameObject in the scene's ItemSceneController.SceneNearitemList. Update polls each
 * frame until ItemSceneController.Instance exists, then caches it and adds the object once. After
 * that, the cached reference stops further polling.
 */
using UnityEngine;

public class NearItem : MonoBehaviour {
    internal ItemSceneController m_itemSceneController;

    /// <summary>
    /// A controller assigned here makes Update skip the list registration.
    /// </summary>
    void Initlization(ItemSceneController itemSceneController)
    {
        m_itemSceneController = itemSceneController;
    }


    void Register()
    {
        if (m_itemSceneController == null)
        {
            if (ItemSceneController.Instance == null)
            {
                Register();
            }
            else {
                m_itemSceneController = ItemSceneController.Instance;
               
            }
            
        }
    }

    // Update is called once per frame
    void Update () {
        // Once the controller is cached, this check fails, so the object is added to the list only
        // once.
        if (m_itemSceneController == null)
        {
            if (ItemSceneController.Instance == null)
            {
                return;
            }
            else
            {
                m_itemSceneController = ItemSceneController.Instance;
                m_itemSceneController.SceneNearitemList.Add(this.gameObject);
            }
        }
    }
}

/*
 * Builds the lobby's 3D hero display once. It instantiates Model at the scene root and hands the
 * first five children to LobbyHUDControl as hero models and the sixth child's particle system to
 * heroxiangqing. It then shows the selected hero, sets moxingOK so tabHero starts toggling models,
 * and removes only this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadUIHero : MonoBehaviour
{
  private static LoadUIHero _instance;
  public GameObject Model;
  public static LoadUIHero Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = new LoadUIHero();
      }
      return _instance;
    }
  }
  public void Awake()
  {
    _instance = this;
  }

  // Use this for initialization
  void Start()
  {

  }
  public void LoadHeroMoxing()
  {
    GameObject obj = null;
    obj = Instantiate(Model);
    obj.transform.SetParent(null);
    LobbyHUDControl.Instance.moxingCamera = obj.transform.gameObject;
    for (int i = 0; i < 5; i++)
    {
      LobbyHUDControl.Instance.heroMoxing[i] = obj.transform.GetChild(i).gameObject;
    }
    heroxiangqing.Instance.shengji = obj.transform.GetChild(5).GetComponent<ParticleSystem>();

    LobbyHUDControl.Instance.moxingOK = true;
    LobbyHUDControl.Instance.moxingCamera.SetActive(true);
    LobbyHUDControl.Instance.heroMoxing[LobbyHUDControl.Instance.heroID].SetActive(true);
    Destroy(this);
  }
}

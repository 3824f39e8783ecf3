/*
 * Keeps one spawned instance of every hero prefab, with all of them inactive except the one in
 * play, and swaps which one is active. Awake sets the static instance, instantiates the heros
 * array in order into the parallel Pigs and PigControllers lists, then places the hero chosen by
 * GameData.heroID at the scene's startPoint object. Each switch hands the outgoing controller's
 * transition to the incoming one and repoints every living enemy in myEnemyList at the new
 * controller. Revival stores reviveTargetId and opens the revive UI, and Fuhuo later acts on that
 * id. Start can run a tutorial that pauses the level around dialog scenarios and temporarily
 * switches heroes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    /// <summary>
    /// Static so that enemies can read the active controller through CurPigController; it is
    /// replaced on every successful switch.
    /// </summary>
    private static Bear0Controller curPigCtlr;
    public GameObject mainGameCamera;
    public GameObject[] heros;

    /// <summary>
    /// Index i holds the instance of heros[i], and PigControllers uses the same indexing, so a hero
    /// id indexes both lists.
    /// </summary>
    private List<GameObject> Pigs;
    [HideInInspector]
    public List<Bear0Controller> PigControllers;
    public int currentHeroId;

	public StudyObj study_Kalun;

    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    public static Bear0Controller CurPigController
    {
        get
        {
            return curPigCtlr;
        }
    }

    public void SetupMainGameCamera() { 
    }

    /// <summary>
    /// Both lists must already exist, which Awake guarantees. Since they start empty and i rises
    /// from 0, Insert(i) appends, keeping index i aligned with heros[i]. Every spawned hero starts
    /// inactive.
    /// </summary>
    public void LoadAllHeros()
    {
		for (int i = 0; i < heros.Length; i++) {
			GameObject go = Instantiate(heros[i]);
			go.name = "Pig_" + i;

			Bear0Controller ctlr = go.GetComponent<Bear0Controller>();
			ctlr.InitPigController(i);

			go.SetActive (false);
			Pigs.Insert (i, go);
			PigControllers.Insert (i, ctlr);
		}
    }

    /// <summary>
    /// GameData.heroID must be a valid index into Pigs, so LoadAllHeros has to run first. Sets
    /// curPigCtlr, which the switch methods read.
    /// </summary>
    public void OnGameStart()
    {
		currentHeroId = GameData.heroID;
        GameObject go = Pigs[currentHeroId];

        GameObject spt = GameObject.Find ("startPoint");
        if (!spt)
        {
            Debug.LogError("Cann't find start point!");
        }
        Vector3 pos = spt.transform.position;

		go.transform.position = pos;
		go.SetActive(true);

		curPigCtlr = go.GetComponent<Bear0Controller>();
    }
		
	/// <summary>
	/// Index of the hero waiting to be revived; Fuhuo sets it to -1 after use.
	/// </summary>
	public int reviveTargetId;
    /// <summary>
    /// A dead target opens the revive UI and returns false. The HUD is updated before the ownership
    /// check, so an unowned hero (yongyou &lt;= 0) still changes the HUD but returns false without
    /// switching. Returns true only after a full swap.
    /// </summary>
    public bool SwitchHero(int id) {

        if (!PigControllers[id].IsAlive)
        {
			reviveTargetId = id;
			FuhuoScript.Instance.OpenFuhuo();
            return false;
        }
		GameHUDControl.Instance.changePigInfo (id);
		if (GameBean.heroBean [id].yongyou <= 0) {
			return false;
		}
        // The transition must be read from the outgoing controller before curPigCtlr is
        // reassigned, because it is then applied to the incoming one.
        UnitTransition transition = curPigCtlr.GetTransition();

        GameObject go = Pigs[currentHeroId];
        curPigCtlr.OnTransitionOut();
        go.SetActive(false);

        GameObject newPig = Pigs[id];
        curPigCtlr = newPig.GetComponent<Bear0Controller>();
        currentHeroId = id;

        curPigCtlr.SetTransition(transition);
        newPig.SetActive(true);

        curPigCtlr.Props.HP = curPigCtlr.Props.HP;
        curPigCtlr.dmgProtection = 2.5f;
        curPigCtlr.EffectPlayer.SetHuanrenEffect(true);
        
		// Enemies keep their own controller reference, so without this they would keep targeting
		// the hidden hero.
		setEnemySwitchHero(curPigCtlr);

		Music.Instance ().playSound ("UI_lvup");
		return true;
    }
	/// <summary>
	/// Switchs the hero all die.
	/// </summary>
	/// <returns><c>true</c>, if hero all die was switched, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool SwitchHero_allDie(int id) {
		// Same checks and swap as SwitchHero, but it uses the revive variant of the HUD update and
		// plays no sound.
		if (!PigControllers[id].IsAlive)
		{
			reviveTargetId = id;
			FuhuoScript.Instance.OpenFuhuo();
			return false;
		}
		GameHUDControl.Instance.changePigInfo_fuHuo (id);
		if (GameBean.heroBean [id].yongyou <= 0) {
			return false;
		}
		UnitTransition transition = curPigCtlr.GetTransition();

		GameObject go = Pigs[currentHeroId];
		curPigCtlr.OnTransitionOut();
		go.SetActive(false);

		GameObject newPig = Pigs[id];
		curPigCtlr = newPig.GetComponent<Bear0Controller>();
		currentHeroId = id;

		curPigCtlr.SetTransition(transition);
		newPig.SetActive(true);

		curPigCtlr.Props.HP = curPigCtlr.Props.HP;
		curPigCtlr.dmgProtection = 2.5f;
		curPigCtlr.EffectPlayer.SetHuanrenEffect(true);

		setEnemySwitchHero(curPigCtlr);
		return true;
	}
	/// <summary>
	/// Switchs the hero_ study.
	/// </summary>
	/// <returns><c>true</c>, if hero_ study was switched, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool SwitchHero_Study(int id) {
		
		// Skips the alive and ownership checks, so the tutorial can switch to any loaded hero.
		GameHUDControl.Instance.changePigInfo_Study (id);
		UnitTransition transition = curPigCtlr.GetTransition();

		GameObject go = Pigs[currentHeroId];
		curPigCtlr.OnTransitionOut();
		go.SetActive(false);

		GameObject newPig = Pigs[id];
		curPigCtlr = newPig.GetComponent<Bear0Controller>();
		currentHeroId = id;

		curPigCtlr.SetTransition(transition);
		newPig.SetActive(true);

		curPigCtlr.Props.HP = curPigCtlr.Props.HP;
		curPigCtlr.dmgProtection = 2.5f;
		curPigCtlr.EffectPlayer.SetHuanrenEffect(true);

		setEnemySwitchHero(curPigCtlr);
		return true;
	}
	/// <summary>
	/// Picks the lowest index that is both alive and owned. For example, with hero 0 dead and hero
	/// 1 alive and owned, it switches to 1. Returns false when no hero qualifies.
	/// </summary>
	public bool switchNextAvaliablePig()
	{
		for (int i = 0; i < PigControllers.Count; i++) {
			if (PigControllers [i].IsAlive && GameBean.heroBean [i].yongyou > 0)
				return SwitchHero_allDie (i);
		}

        return false;
    }

    public void RequestFuhuo()
    {
        // Targets the hero currently in play rather than a chosen one.
        reviveTargetId = currentHeroId;
        FuhuoScript.Instance.OpenFuhuo();
    }

    /// <summary>
    /// Revive must run before SwitchHero so its alive check passes. The switch result is ignored,
    /// and the target is cleared either way.
    /// </summary>
    public void Fuhuo()
    {
        PigControllers[reviveTargetId].Revive();
        SwitchHero(reviveTargetId);
        reviveTargetId = -1;
    }

    /// <summary>
    /// Entries may be null or dead, and setEnemySwitchHero skips them.
    /// </summary>
    public List<MyEnemy> myEnemyList = new List<MyEnemy>();

	/// <summary>
	/// Sets the enemy switch hero.
	/// </summary>
	/// <param name="playerC">Player c.</param>
	public void setEnemySwitchHero(Bear0Controller playerC)
	{
		// Iterates back to front and retargets only non-null enemies with hp above 0.
		for (int i = myEnemyList.Count - 1; i >= 0; --i)
		{
			if (myEnemyList [i] != null && myEnemyList[i].hp > 0)
			{
				myEnemyList [i].setPlayerController (playerC);
			}
		}
	}

    /// <summary>
    /// A missing hero prefab is logged, but loading continues. LoadAllHeros must precede
    /// OnGameStart, which indexes Pigs.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < heros.Length; ++i)
        {
            if (heros[i] == null)
            {
                Debug.LogError("GameManager: didn't setup all heros!");
            }
        }

        instance = this;

        Pigs = new List<GameObject>();
        PigControllers = new List<Bear0Controller>();

        LoadAllHeros();
        OnGameStart();
    }

	public void Start()
	{
		// The tutorial runs only when the guide is enabled and no guide progress has been saved.
		if (FrameworkInit.Instance.isShowGuide && GameData.guideProgress == 0) {
			StartCoroutine(startStudyFrist ());
		}
	}

	/// <summary>
	/// Waits 1.5 s, plays the study object's action, waits 1.5 s more, then pauses the level and
	/// shows dialog scenario 0.
	/// </summary>
	private IEnumerator startStudyFrist(){
		yield return new WaitForSeconds (1.5f);
		study_Kalun.setKaLun ();
		yield return new WaitForSeconds (1.5f);

		// This delegate is given to ShowDialogScenario. It marks guide progress 1, unpauses, sends
		// the study object off, and queues the second dialog.
		ScenarioDele closeDialogDele = new ScenarioDele(() =>
			{	
				GameData.guideProgress = 1;
				LevelControl._Instance.isPause = false;
				setStudyObjDoThing ();
				StartCoroutine(startStudyFrist2());
				return ;
			}
		);
		LevelControl._Instance.isPause = true;
		ScenarioManager._Instance.ShowDialogScenario(0, closeDialogDele);
	}
	/// <summary>
	/// One second after the first dialog closes, pauses again and shows dialog scenario 8, which
	/// unpauses the level when closed.
	/// </summary>
	private IEnumerator startStudyFrist2(){
		yield return new WaitForSeconds (1f);

		ScenarioDele closeDialogDele = new ScenarioDele(() =>
			{
				LevelControl._Instance.isPause = false;
				return ;
			}
		);
		LevelControl._Instance.isPause = true;
		ScenarioManager._Instance.ShowDialogScenario(8, closeDialogDele);
	}

    /// <summary>
    /// These fields record the hero in play before a tutorial switch and the hero switched to, so
    /// setStudyChangeHuanYuan and setStudyChangeBackMenu can act on the pair.
    /// </summary>
    private int savePigID;
	private bool saveIsHasPig;
	private int tagPigID;
	/// <summary>
	/// Switches only when the target differs from the current HeroID. saveIsHasPig is only ever set
	/// to false in this class.
	/// </summary>
	public void setStudyChange(int pig){
		savePigID = curPigCtlr.HeroID;
		tagPigID = pig;
		saveIsHasPig = false;
		if (pig != savePigID) {
			SwitchHero_Study (tagPigID);
		}
	}

	/// <summary>
	/// Restores the saved hero when the tutorial had switched away from it.
	/// </summary>
	public void setStudyChangeHuanYuan(){
		if (tagPigID != savePigID) {
			SwitchHero_Study (savePigID);
		}
	}
	public void setStudyChangeBackMenu(){
		// After a tutorial switch, clears ownership of the target hero. For example, a switch from
		// hero 0 to hero 2 with yongyou 1 leaves hero 2 with yongyou 0.
		if (tagPigID != savePigID && !saveIsHasPig && GameBean.heroBean [tagPigID].yongyou > 0) {
			GameBean.heroBean [tagPigID].yongyou = 0;
		}
	}
	/// <summary>
	/// Sets the study object do thing.
	/// </summary>
	public void setStudyObjDoThing(){
		// Faces right, moves along x at 8 units per second through StudyObj.Update, and destroys
		// the object after 2 s.
		study_Kalun.setDir (1);
		study_Kalun.move (8);
		study_Kalun.remove (2);
	}

    // Update is called once per frame
    public void Update()
    {
    }

}

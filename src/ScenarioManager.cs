/*
 * A singleton that shows tutorial guides on one canvas. Dialog guides are built from the loaded
 * scenario content by id, and click guides restrict clicking to a target transform. The first
 * three canvas children are switched per guide type: child 0 always, child 1 for dialogs and child
 * 2 for click guides.
 */
using UnityEngine;
using System;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;
using VacuumShaders.CurvedWorld;

public class ScenarioManager : MonoBehaviour {
	static ScenarioManager _instance;
	public static ScenarioManager _Instance { get { return _instance; } }

	ScenarioControl scenarioControl;
	LoadScenarioContent loadScenario;
	ScenarioDialog scenarioDialog;
	ScenarioConstraintClick scenarioClick;

	public DialogModule[] dialogModule;

	public Transform clickParent;
	public Camera scenarioCamera;
	public GameObject canvas;

	/// <summary>
	/// The instance and loader are created in Awake, so other objects can use _Instance from their
	/// own Start.
	/// </summary>
	void Awake()
	{
		_instance = this;
		scenarioControl = new ScenarioControl ();
		loadScenario = new LoadScenarioContent ();
	}
	// Use this for initialization
	void Start () {
		canvas.SetActive (false);
		// Progress below 106 is reset to 0, so an unfinished guide restarts; for example 50
		// becomes 0, while 106 stays. When guides are switched off, progress becomes 1000.
		if (GameData.guideProgress < 106)
			GameData.guideProgress = 0;
		if (!FrameworkInit.Instance.isShowGuide) {
			GameData.guideProgress = 1000;
		}
	}

	//显示对话引导
	public void ShowDialogScenario(int id, ScenarioDele action = null)
	{
		canvas.SetActive (true);
		canvas.transform.GetChild (0).gameObject.SetActive (true);
		canvas.transform.GetChild (1).gameObject.SetActive (true);
		canvas.transform.GetChild (2).gameObject.SetActive (false);

		// The dialog object is built once and then reused through Init. The id indexes SciList
		// directly.
		if (scenarioDialog == null) {
			scenarioDialog = new ScenarioDialog(loadScenario.SciList()[id], dialogModule, action);
		}
		else {
			scenarioDialog.Init (loadScenario.SciList () [id], action);
		}
		scenarioDialog.Execute();
	}

	//显示点击引导
	public void ShowClickScenario(Transform targetTran, ScenarioDele action = null)
	{
		canvas.SetActive (true);
		canvas.transform.GetChild (0).gameObject.SetActive (true);
		canvas.transform.GetChild (1).gameObject.SetActive (false);
		canvas.transform.GetChild (2).gameObject.SetActive (true);
		// A fresh click helper is made on every call. CloseClickScenario closes it and drops the
		// reference, so calling it a second time does nothing.
		scenarioClick = new ScenarioConstraintClick (clickParent);
		scenarioClick.ShowConstraintClick (targetTran, action);
	}

	public void CloseClickScenario()
	{
		if (scenarioClick != null) {
			scenarioClick.CloseConstraintClick();
			scenarioClick = null;
		}
	}
}

[Serializable]
public class DialogModule
{
	public Image head;
	public Text personName;
	public Text dialogBox;
	public GameObject next;
}

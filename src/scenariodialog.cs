/*
 * Plays a parsed scenario as a dialog. Execute starts a coroutine on ScenarioManager that opens
 * the dialog modules and, for each speaker, sets portraits and names and types the lines through
 * ShowText into the first module, waiting on isEndIE. When all speakers are done it closes the
 * modules, hides the canvas, increases step and calls the completion callback once. isEnd blocks a
 * second run while one is in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

 public class ScenarioDialog : Scenario {

	private ScenarioContentInfo sci;
	private DialogModule[] dm;
	private ScenarioDele dialogDele;
	private bool isEnd;
	public int step;
	public ScenarioDialog(ScenarioContentInfo sci, DialogModule[] dm, ScenarioDele action = null)
	{
		this.sci = sci;
		this.dm = dm;
		isEnd = false;
		dialogDele = action;
		// ShowText in the base class reads input through this delegate.
		isInputDele = new IsInput(IsInputDele);
	}

	public void Init(ScenarioContentInfo sci, ScenarioDele diaDele = null)
	{
		this.sci = sci;
		dialogDele = diaDele;
	}

	public override void Execute()
	{
		if (isEnd)
		{
			return;
		}
		// The flag is set before the coroutine starts, so further Execute calls during a run do
		// nothing. It is cleared at the end of ExecuteIE.
		isEnd = true;
		ScenarioManager._Instance.StartCoroutine(ExecuteIE());
	}

	private System.Collections.IEnumerator ExecuteIE()
	{
		OpenDialogModule();
		// The inner loop walks every entry and also increases i. With 3 entries, i reaches 3
		// inside and 4 after the outer step, so the outer body runs once.
		for (int i = 0; i < sci.contentList.Count; i++)
		{
			for (int j = 0; j < sci.contentList.Count; j++)
			{
				if (dm.Length >= 1)
				{
					// Speaker j's portrait and name are assigned before their lines are typed.
					HeadAssignment(GetSprite(sci.contentList[j].headPortrait), sci.contentList[j].name, j);
				}
				isEndIE = false;
				// The lines of every speaker are typed into the text box of the first module.
				ScenarioManager._Instance.StartCoroutine(ShowText(sci.contentList[j].contentTextList, dm[0]));

				// The coroutine waits here until ShowText sets isEndIE at the end of that
				// speaker's lines.
				while (!isEndIE)
				{
					yield return null;
				}
				i++;
			}
			yield return null;
		}
		CloseDialogModule();
		ScenarioManager._Instance.canvas.SetActive(false);
		step++;
		isEnd = false;
		if (dialogDele != null)
		{
			// The callback is cleared after it runs, so it fires only once for each Init or
			// construction.
			dialogDele();
			dialogDele = null;
		}
	}

	public void CloseDialogModule()
	{
		for (int i = 0; i < dm.Length; i++)
		{
			dm[i].dialogBox.gameObject.SetActive(false);
			dm[i].head.gameObject.SetActive(false);
			dm[i].personName.gameObject.SetActive(false);
		}
	}

	public void OpenDialogModule()
	{
		for (int i = 0; i < dm.Length; i++)
		{
			dm[i].dialogBox.gameObject.SetActive(true);
			dm[i].head.gameObject.SetActive(true);
			dm[i].personName.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 进行头像的替换
	/// </summary>
	/// <param name="sprite"></param>
	/// <param name="name"></param>
	private void HeadAssignment(Sprite sprite, string name, int index)
	{
		// With no modules there is nothing to show.
		if (dm.Length < 1)
		{
			return;
		}
		if (dm.Length <= 1)
		{
			// A single module always shows the current speaker, untinted.
			dm[0].head.sprite = sprite;
			dm[0].personName.text = name;
			dm[0].head.color = Color.white;
		}
		else
		{
			for (int i = 0; i < dm.Length; i++)
			{
				// The first module with an empty name takes the current speaker. If that is module
				// 0 and module 1 is also empty, module 1 is filled in grey with the first entry
				// whose name differs.
				if (string.IsNullOrEmpty(dm[i].personName.text))
				{
					dm[i].head.sprite = sprite;
					dm[i].personName.text = name;
					if (i == 0 && string.IsNullOrEmpty(dm[i + 1].personName.text))
					{
						for (int j = 0; j < sci.contentList.Count; j++)
						{
							if (sci.contentList[j].name != name)
							{
								dm[i + 1].head.sprite = GetSprite(sci.contentList[j].headPortrait);
								dm[i + 1].personName.text = sci.contentList[j].name;
								dm[i + 1].head.color = Color.gray;
								break;
							}
						}
					}
					break;
				}
				// Searches the modules for one already showing this speaker's name.
				int dmIndex = -1;
				for (int j = 0; j < dm.Length; j++)
				{
					if (dm[j].personName.text == name)
					{
						dmIndex = j;
						break;
					}
				}
				if (dmIndex != -1)
				{
					dm[dmIndex].head.color = Color.white;
					// When the speaker is in module 1, module 0 is greyed and, if a next entry
					// exists, takes that entry's portrait and name. In any other module, the
					// module after it gets that treatment instead.
					if (dmIndex == 1)
					{
						if (index + 1 < sci.contentList.Count)
						{
							dm[dmIndex - 1].head.sprite = GetSprite(sci.contentList[index + 1].headPortrait);
							dm[dmIndex - 1].personName.text = sci.contentList[index + 1].name;
						}
						dm[dmIndex - 1].head.color = Color.gray;
					}
					else
					{
						if (index + 1 < sci.contentList.Count)
						{
							dm[dmIndex + 1].head.sprite = GetSprite(sci.contentList[index + 1].headPortrait);
							dm[dmIndex + 1].personName.text = sci.contentList[index + 1].name;
						}
						dm[dmIndex + 1].head.color = Color.gray;
					}
				}
				else
				{
					// If no module shows this name, module i is overwritten with the speaker at
					// full colour.
					dm[i].head.sprite = sprite;
					dm[i].personName.text = name;
					dm[i].head.color = Color.white;
				}
			}
		}
	}

	public bool IsEnd()
	{
		return isEnd;
	}

	/// <summary>
	/// Returns true only on the frame the left mouse button is pressed down.
	/// </summary>
	public bool IsInputDele()
	{
		if (Input.GetMouseButtonDown(0))
		{
			return true;
		}
		return false;
	}
}

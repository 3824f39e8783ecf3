/*
 * Forces a tutorial click on one UI element. ShowConstraintClick lifts the target out of its
 * parent into clickParent's parent, reapplies its saved anchored position and scale, then nests
 * clickParent under it. CloseConstraintClick runs from the target Button's click or from a direct
 * call. It undoes the reparenting, hides the scenario canvas, removes its own listener and runs
 * the stored callback once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScenarioConstraintClick : Scenario
{
    private Transform originalParent;  //点击之前的父线
    private Transform clickParent;    //点击以后的父类
    private Vector2 tagetPos;      //tarnsform 的 postiion
    private Vector3 tagetSize;     //tragetTran 的size
    private Transform tagetTran;   //选择的transform 

    private ScenarioDele clickDele;  //点击之后执行的东西
    private Button bt;

    public ScenarioConstraintClick(Transform parent)
    {
        clickParent = parent;
    }

    public void ShowConstraintClick(Transform tran, ScenarioDele action = null)
    {
        if (tran.GetComponent<Button>() != null)
        {
            bt = tran.GetComponent<Button>();
            // The button's own click closes the forced click, so the listener must be removed
            // again on close.
            bt.onClick.AddListener(CloseConstraintClick);
        }
        clickDele = action;
        originalParent = tran.parent;
        tagetTran = tran;
        tagetPos = tran.GetComponent<RectTransform>().anchoredPosition;
        tagetSize = tran.localScale;
        // Reparenting changes local values, so the saved scale and anchored position are reapplied
        // in the next lines.
        tran.SetParent(clickParent.parent);
        Debug.Log(tagetPos);
        tran.localScale = tagetSize;
        tran.localPosition = Vector3.zero;
        tran.GetComponent<RectTransform>().anchoredPosition = tagetPos;
        // With clickParent nested under the target, the target and its overlay move as one group.
        clickParent.SetParent(tran);
        clickParent.localScale = new Vector3(1, 1, 1);
    }

    public void CloseConstraintClick()
    {
        // clickParent's parent is the target here, so parent.parent is the object the target was
        // lifted into, which was clickParent's first parent.
        clickParent.SetParent(clickParent.parent.parent);
        tagetTran.SetParent(originalParent);
        tagetTran.GetComponent<RectTransform>().anchoredPosition = tagetPos;
        tagetTran.localScale = tagetSize;
        ScenarioManager._Instance.canvas.SetActive(false);
        if (bt != null)
        {
            bt.onClick.RemoveListener(CloseConstraintClick);
            bt = null;
        }
        if (clickDele != null)
        {
            clickDele();
            // Clearing the callback after the call means it runs only once for each
            // ShowConstraintClick.
            clickDele = null;
        }
    }
}

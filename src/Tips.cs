/*
 * Shows a tip panel while the player stands in this trigger and drives scripted tutorial steps.
 * Entering activates tpis and scales the plane in; leaving scales it out and deactivates tpis once
 * that finishes. When PigId names a hero other than the current one, the hero-switch marker for
 * that id is lit in the UI. If the guide is enabled and GameData.guideProgress equals Guide, the
 * level pauses and a dialog runs. Closing it advances the progress and unpauses the level.
 */
using UnityEngine;
using DG.Tweening;

public class Tips : MonoBehaviour
{

    public GameObject tpis;

    /// <summary>
    /// -1代表不是熊
    /// </summary>
    public int PigId = 0;

    /// <summary>
    /// 引导的意义 -1是无实际含义
    /// </summary>
    public int Guide = -1;

    /// <summary>
    /// 切换成指定 的熊
    /// </summary>
    public int StudyChangePig = -1;

    Transform plane;

    static ScenarioDele dz;

    static ScenarioDele ea;

    public Tips()
    {

    }

    public void Awake()
    {
        tpis.SetActive(false);

        // Requires a third child whose first child is the panel. The panel starts at zero scale,
        // so it stays hidden until the first enter.
        plane = transform.GetChild(2).GetChild(0).transform;
        plane.localScale = Vector3.zero;

    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            tpis.SetActive(true);

            if (PigId >= 0 && GameManager.CurPigController.HeroID != PigId)
            {
                gameUiScript.Instance.setXuanwo(PigId, true);
            }

            // Killing running tweens first means a quick exit and re-entry scales from the panel's
            // current size instead of finishing the old animation.
            plane.DOKill();
            plane.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);

            if (FrameworkInit.Instance.isShowGuide && GameData.guideProgress == Guide)
            {
                // Steps 1 and 2 chain two prompts: dialog 1 or 2, then a click prompt on the
                // attack or jump button. Progress moves to 2 or 3 only when that click prompt
                // closes.
                if (Guide == 1)
                {
                    ScenarioDele closeClickDele = () =>
                    {
                        GameData.guideProgress = 2;
                        LevelControl._Instance.isPause = false;
                    };
                    ScenarioDele closeDialogDele = () =>
                    {
                        ScenarioManager._Instance.ShowClickScenario(GameHUDControl.Instance.button_att.transform, closeClickDele);
                    };
                    LevelControl._Instance.isPause = true;
                    ScenarioManager._Instance.ShowDialogScenario(1, closeDialogDele);
                }
                else if (Guide == 2)
                {
                    ScenarioDele closeClickDele = () =>
                    {
                        GameData.guideProgress = 3;
                        LevelControl._Instance.isPause = false;
                    };
                    ScenarioDele closeDialogDele = () =>
                    {
                        ScenarioManager._Instance.ShowClickScenario(GameHUDControl.Instance.button_Jump.transform, closeClickDele);
                    };
                    LevelControl._Instance.isPause = true;
                    ScenarioManager._Instance.ShowDialogScenario(2, closeDialogDele);
                }
                else if (Guide == 200 && StudyChangePig != -1)
                {
                    ScenarioDele closeDialogDele = () =>
                    {
                        GameData.guideProgress = 210;
                        LevelControl._Instance.isPause = false;
                        GameManager.Instance.setStudyChange(StudyChangePig);
                        gameUiScript.Instance.tabHeroOut();
                    };
                    LevelControl._Instance.isPause = true;
                    ScenarioManager._Instance.ShowDialogScenario(3, closeDialogDele);
                }
                else if (Guide == 210 && StudyChangePig != -1)
                {
                    ScenarioDele closeDialogDele = () =>
                    {
                        GameData.guideProgress = 220;
                        LevelControl._Instance.isPause = false;
                        GameManager.Instance.setStudyChange(StudyChangePig);
                        gameUiScript.Instance.tabHeroOut();
                    };
                    LevelControl._Instance.isPause = true;
                    ScenarioManager._Instance.ShowDialogScenario(4, closeDialogDele);
                }
            }



        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            plane.DOKill();
            plane.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(exit);
            // The marker is turned off for any non-negative PigId, even if it was not lit on
            // entry.
            if (PigId >= 0)
            {
                gameUiScript.Instance.setXuanwo(PigId, false);

            }

            // Leaving a 200 or 210 zone reverts the study hero switch, whatever the current guide
            // progress is.
            if (Guide == 200 || Guide == 210)
            {
                if (StudyChangePig != -1)
                {
                    GameManager.Instance.setStudyChangeHuanYuan();
                    gameUiScript.Instance.tabHeroCome();
                }

            }
        }
    }

    void exit()
    {
        tpis.SetActive(false);
    }
}

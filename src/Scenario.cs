/*
 * Base class for scripted scenario steps. ShowText is a coroutine that types each line into a
 * DialogModule one character per 0.1 seconds, and input during typing jumps to the full line. It
 * then shows the next marker and waits for input before the following line. When it finishes it
 * sets isEndIE, so a caller can wait for that flag. isInputDele must be assigned before ShowText
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scenario
{
    protected bool isEndIE;  //一个IE是否执行完成
    public IsInput isInputDele;   //判断你输入的
    public virtual void Execute()
    {
    }

    /// <summary>
    /// 执行
    /// </summary>
    public System.Collections.IEnumerator ShowText(List<string> textStr, DialogModule dm)
    {
        isEndIE = false;
        for (int i = 0; i < textStr.Count; )
        {
            dm.next.SetActive(false);
            bool lineShown = false;
            while (!lineShown)
            {
                System.Text.StringBuilder tempText = new System.Text.StringBuilder();
                // Each character waits 0.1 seconds, so a 20-character line takes about 2 seconds
                // to type.
                for (int j = 0; j < textStr[i].Length; j++)
                {
                    tempText.Append(textStr[i][j]);
                    dm.dialogBox.text = tempText.ToString();
                    float timer = 0;
                    while (timer < 0.1f)
                    {
                        timer += Time.deltaTime;
                        if (isInputDele())
                        {
                            // Setting j to the line length ends the typing loop after the current
                            // wait, and the whole line is shown at once.
                            j = textStr[i].Length;
                            dm.dialogBox.text = textStr[i];
                        }
                        yield return null;
                    }
                }
                lineShown = true;
            }

            if (!dm.next.activeSelf)
            {
                dm.next.SetActive(true);
            }

            // Input is not checked during this 0.2 second pause. With a frame-based input check,
            // the press that ended typing does not also advance the line.
            yield return new WaitForSeconds(0.2f);
            while (!isInputDele())
            {
                yield return null;
            }
            i++;
        }

        isEndIE = true;
    }

    public Sprite GetSprite(string name)
    {
        // Loads a Sprite from Resources under Scenario/Head. If nothing is found there, or the
        // asset is not a Sprite, the result is null.
        return Resources.Load("Scenario/Head/" + name, typeof(Sprite)) as Sprite;
    }
}

// Stand-in for the phone's billing SDK (PublicSDKAndroid). No payment can be made here: every
// purchase answers unpaid through SdkControl's failCallBack. Only a test's own call to
// AnswerPaidForTest makes the next purchase answer paid. ExitWithUI is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

public class PublicSDKAndroid
{
    public static PublicSDKAndroid Instance { get; } = new PublicSDKAndroid();
    public readonly List<string> Calls = new List<string>();
    bool paidOnce;

    /// <summary>For tests only: the next purchase answers paid.</summary>
    public void AnswerPaidForTest() => paidOnce = true;

    public void ExitWithUI()
    {
        Calls.Add("ExitWithUI");
        System.Console.WriteLine("[billing SDK] ExitWithUI: the phone's exit dialog");
    }
    public void doBilling(int index, string callback) => Bill("doBilling", index, callback);
    public void doBilling_YD(int index, string callback) => Bill("doBilling_YD", index, callback);
    public void doBilling_DX(int index, string callback) => Bill("doBilling_DX", index, callback);
    public void doBilling_LT(int index, string callback) => Bill("doBilling_LT", index, callback);

    void Bill(string how, int index, string callback)
    {
        Calls.Add(how + " " + index);
        bool paid = paidOnce;
        paidOnce = false;
        SdkControl._Instance.gameObject.SendMessage(paid ? callback : "failCallBack", index.ToString());
    }
}

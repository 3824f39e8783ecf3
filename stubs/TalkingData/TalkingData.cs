// Stand-in for the TalkingData analytics SDK: nothing is sent; each call is recorded in Calls.
using System.Collections.Generic;

public static class TalkingDataGA
{
    public static readonly List<string> Calls = new List<string>();
    public static void OnStart(string appId, string channelId) => Calls.Add("OnStart " + channelId);
    public static void OnEnd() => Calls.Add("OnEnd");
    /// <summary>
    /// Returns the fixed string "device", whereas the TalkingData SDK's GetDeviceId returns the
    /// device's own identifier.
    /// </summary>
    public static string GetDeviceId() => "device";
}

public class TDGAAccount
{
    public string AccountId { get; private set; }
    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Calls.Add("SetAccount " + accountId);
        return new TDGAAccount { AccountId = accountId };
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double amount, string currency, double virtualAmount, string paymentType) =>
        TalkingDataGA.Calls.Add("OnChargeRequest " + iapId);
    public static void OnChargeSuccess(string orderId) => TalkingDataGA.Calls.Add("OnChargeSuccess " + orderId);
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) => TalkingDataGA.Calls.Add("OnBegin " + missionId);
    public static void OnCompleted(string missionId) => TalkingDataGA.Calls.Add("OnCompleted " + missionId);
    public static void OnFailed(string missionId, string cause) => TalkingDataGA.Calls.Add("OnFailed " + missionId + " " + cause);
}

public static class TDGAItem
{
    public static void OnUse(string item, int number) => TalkingDataGA.Calls.Add("OnUse " + item + " " + number);
}

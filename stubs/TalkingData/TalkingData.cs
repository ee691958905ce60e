// Stand-in for the TalkingData game-analytics SDK: logs each call and sends nothing.
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appID, string channelId) => Debug.Log("TalkingDataGA.OnStart " + appID + " " + channelId);

    public static string GetDeviceId() => "local-device";
}

public static class TDGAAccount
{
    public static void SetAccount(string accountId) => Debug.Log("TDGAAccount.SetAccount " + accountId);
}

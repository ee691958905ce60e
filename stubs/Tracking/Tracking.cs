// Stand-in for the Tracking (Reyun) SDK: logs each call and sends nothing.
using UnityEngine;

public class Tracking
{
    public static Tracking Instance { get; } = new Tracking();

    public void init(string appKey, string channelId) => Debug.Log("Tracking.init " + appKey + " " + channelId);

    public void register(string accountId) => Debug.Log("Tracking.register " + accountId);
}

// Stand-in for the TalkingData Game Analytics SDK's Unity API (TalkingDataGA, TDGAProfile): every
// call is logged and kept, as one line, in the public static list TalkingDataGA.Events, so a test can
// see that the event reached the SDK.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkingDataGA
{
    /// <summary>What reached the SDK, in order, e.g. "OnEvent name {key=value, ...}".</summary>
    public static readonly List<string> Events = new List<string>();

    internal static void Record(string entry)
    {
        Events.Add(entry);
        Debug.Log("[TalkingData] " + entry);
    }

    public static void OnStart(string appId, string channelId)
    {
        Record("OnStart " + appId + " " + channelId);
    }

    /// <summary>The device id: a fixed stand-in value.</summary>
    public static string GetDeviceId()
    {
        return "standin-td-device";
    }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
        Record("OnEvent " + actionId + " {" + values + "}");
    }
}

public class TDGAProfile
{
    public static void SetProfile(string profileId)
    {
        TalkingDataGA.Record("SetProfile " + profileId);
    }
}

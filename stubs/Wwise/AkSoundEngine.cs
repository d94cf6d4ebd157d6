// Stand-in for Wwise's AkSoundEngine: plays nothing; records every event, state, RTPC and StopAll call for tests to read.
using System.Collections.Generic;
using UnityEngine;

public enum AKRESULT
{
    AK_NotImplemented = 0,
    AK_Success = 1
}

public static class AkSoundEngine
{
    public static readonly List<(string Event, GameObject Obj)> Posted = new List<(string Event, GameObject Obj)>();
    public static readonly Dictionary<string, string> States = new Dictionary<string, string>();
    public static readonly Dictionary<string, float> RTPCs = new Dictionary<string, float>();
    public static int StopAllCount;
    static uint nextPlayingId = 1;

    /// <summary>
    /// Always succeeds here with the next id from 1; Wwise returns 0 when it cannot post the event.
    /// </summary>
    public static uint PostEvent(string in_pszEventName, GameObject in_gameObjectID)
    {
        Posted.Add((in_pszEventName, in_gameObjectID));
        return nextPlayingId++;
    }

    public static AKRESULT SetState(string in_pszStateGroup, string in_pszState)
    {
        States[in_pszStateGroup] = in_pszState;
        return AKRESULT.AK_Success;
    }

    public static AKRESULT SetRTPCValue(string in_pszRtpcName, float in_value)
    {
        RTPCs[in_pszRtpcName] = in_value;
        return AKRESULT.AK_Success;
    }

    public static void StopAll()
    {
        StopAllCount++;
    }

    internal static void StandInReset()
    {
        Posted.Clear();
        States.Clear();
        RTPCs.Clear();
        StopAllCount = 0;
        nextPlayingId = 1;
    }
}

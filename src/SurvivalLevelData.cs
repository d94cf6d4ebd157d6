/*
 * ScriptableObject that holds a survival level's number, perk count and power flag, plus a runtime
 * count of buffs bought. AllBuffsPurchased compares that count with NumPerksInLevel, and
 * ResetLevel clears it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewSurvivalLevel", menuName = "ScriptableObjects/NewSurvivalLevel")]
public class SurvivalLevelData : ScriptableObject
{
    [Header("Achieves")]
    public bool AllRoomsBuffsPurchased;

    [Header("Generic Level Stats")]
    public int LevelNumber;
    public int NumPerksInLevel;
    public bool PowerOn;

    /// <summary>
    /// Neither public nor marked SerializeField, so it is not serialized into the asset.
    /// </summary>
    [HideInInspector]
    protected int curBuffsPurchased;

    public bool AllBuffsPurchased()
    {
        // Uses >=, so buying more than NumPerksInLevel still counts, and a perk count of 0 is true
        // immediately.
        return curBuffsPurchased >= NumPerksInLevel;
    }

    public int GetCurBuffsPurchased()
    {
        return curBuffsPurchased;
    }

    public void IncreaseBuffsPurchased(int val)
    {
        curBuffsPurchased += val;
    }

    public void ResetLevel()
    {
        AllRoomsBuffsPurchased = false;
        curBuffsPurchased = 0;
    }
}

/*
 * Serializable room record. SpawnManager finds rooms by ThisRoomID, and SurvivalDoor sets
 * isUnlocked.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Room 
{
    public string RoomName;
    public int ThisRoomID;
    public bool isUnlocked;

    public List<GameObject> RoomSpawners;

    public List<AdjectentRoom> AdjacentRooms;

    public List<AdjectentRoom> GetAdjRooms()
    {
        return AdjacentRooms;
    }
}

/*
 * Serializable link from a room to a neighbouring room, naming the link and the neighbour's ID.
 */
using UnityEngine;


[System.Serializable]
public class AdjectentRoom
{
    public string LinkName;
    public int LinkedRoomID;
}

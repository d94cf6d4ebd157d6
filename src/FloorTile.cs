using UnityEngine;

/// <summary>
/// Tags a floor tile with the ID of the room it belongs to.
/// </summary>
public class FloorTile : MonoBehaviour
{
    //The ID of the room this floor tile is in
    public int ThisID;
}

/*
 * Tags a GameObject with one of twelve lettered room values chosen in the inspector.
 */
using UnityEngine;

public class RoomTag : MonoBehaviour
{
    public enum Room
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L
    }

    public Room thisRoom;
}

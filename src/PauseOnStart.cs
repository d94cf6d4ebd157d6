/*
 * Logs a message and freezes game time when it starts.
 */
using UnityEngine;

public class PauseOnStart : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Start");
        Time.timeScale = 0;
    }
}

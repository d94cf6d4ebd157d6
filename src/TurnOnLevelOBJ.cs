/*
 * Hides every objective text at Start and shows all of them once a Player-tagged collider enters
 * this trigger; nothing here hides them again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Playables;

public class TurnOnLevelOBJ : MonoBehaviour
{
    [Header("Player Objective Texts")]
    public GameObject[] OBJUI;

    void Start()
    {
        for (int i = 0; i < OBJUI.Length; i++)
        {
            OBJUI[i].SetActive(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            for (int i = 0; i < OBJUI.Length; i++)
            {
                OBJUI[i].SetActive(true);
            }
        }
    }
}

/*
 * Shows UIElement while an object tagged Player is inside this trigger and hides it when that
 * object leaves; it starts hidden.
 */
using UnityEngine;

public class SurvivalUI : MonoBehaviour
{
    public GameObject Player;
    public GameObject UIElement;

    void Start()
    {
        UIElement.SetActive(false);
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UIElement.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            UIElement.SetActive(false);
        }
    }
}

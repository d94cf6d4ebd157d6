/*
 * Holds references to four ring objects set in the inspector.
 */
using UnityEngine;

public class TOM : MonoBehaviour
{
    public GameObject Ring1;
    public GameObject Ring2;
    public GameObject Ring3;
    public GameObject Ring4;

    private void FixedUpdate()
    {
        float moveAmount = Time.deltaTime;
    }

}

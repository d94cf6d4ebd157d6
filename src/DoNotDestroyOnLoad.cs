/*
 * Keeps this object alive across scene loads from its first frame.
 */
using UnityEngine;

public class DoNotDestroyOnLoad : MonoBehaviour
{
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}

using UnityEngine;

/// <summary>
/// Short-lived strike effect removed 0.02 seconds after it spawns.
/// </summary>
public class LashingBlitz : MonoBehaviour
{
    
    private float destroyTimer = 0.02f;
    // Start is called before the first frame update
    void Start()
    {

        Destroy(gameObject, destroyTimer);
    }
}

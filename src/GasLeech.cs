using UnityEngine;

/// <summary>
/// Holds the damageTimer that child GasLeechDamage triggers read and count down.
/// </summary>
public class GasLeech : MonoBehaviour
{
    public float damageTimer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

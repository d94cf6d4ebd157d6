using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the explosion object.
/// </summary>
public class TripMineExplosion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Beam effect that removes itself half a second after it spawns.
/// </summary>
public class PhaserLaser : MonoBehaviour
{

    private float destroyTimer = 0.5f;
    // Start is called before the first frame update
    void Start()
    {

        Destroy(gameObject, destroyTimer);
    }
}

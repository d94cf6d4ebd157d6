using UnityEngine;

/// <summary>
/// Trigger on a child that activates its parent while the player is inside and deactivates it when
/// the player leaves.
/// </summary>
public class SpawnerAggroRange : MonoBehaviour
{
    GameObject parentObj;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a parent transform. A root object throws here.
        parentObj = transform.parent.gameObject;
        // Unparented so that the trigger stays active while the parent is off; it then outlives a
        // destroyed parent, which it leaves alone.
        transform.SetParent(null, true);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && parentObj)
        {
            if (!parentObj.activeInHierarchy)            
                parentObj.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") && parentObj)
        {
            if (parentObj.activeInHierarchy)
                parentObj.SetActive(false);
        }
    }
}

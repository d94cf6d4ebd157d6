/*
 * While the player stays inside this trigger and the parent spawner has fleeBool set, calls Flee
 * on every physics step so the spawner keeps backing away.
 */
using UnityEngine;

public class EnemySpawnerFlee : MonoBehaviour
{
    [Header("Designer Changeable")]
    EnemySpawner mainScript;

    // Start is called before the first frame update
    void Start()
    {
        mainScript = GetComponentInParent<EnemySpawner>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (mainScript.fleeBool == true)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                mainScript.Flee();
            }
        }
    }
}

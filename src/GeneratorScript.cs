/*
 * Generator with health that, once destroyed, shuts down the spawners linked to it and turns on
 * other objects. ApplyDamage lowers health and spawns a floating damage number. Update refreshes
 * the health bar and calls Death once health reaches zero. Death updates the shared tracker's
 * count, records the stat, destroys the spawners and activates AddItems.
 */
using Pathfinding;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GeneratorScript : MonoBehaviour
{
    public float maxHealth;
    float currentHealth;
    public Image HealthImage;
    public TextMeshPro textmesh;
    public Transform DamageTextNum;
   
    ObjTrackerCollision tracker;
    string Sphere = "Icosphere";

    public GameObject Spherethingy;

    public List<GameObject> Spawner;
    public List<GameObject> AddItems;
    GeneratorDeath Turnoff;
    ObjectPooling pool;

    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        currentHealth = maxHealth;
        Turnoff = GetComponentInChildren<GeneratorDeath>();
        pool = FindObjectOfType<ObjectPooling>();
    }

    void Update()
    {
        // For example, 25 health out of 100 fills a quarter of the bar.
        HealthImage.fillAmount = currentHealth / maxHealth;
        if (currentHealth <= 0)
        {
            // Death disables this script, so this block runs only once. The sound and sphere
            // removal still happen in that same frame.
            Death();
            AkSoundEngine.PostEvent("Play_GeneratorSound", gameObject);
            Destroy(Spherethingy);
        }
    }

    public void ApplyDamage(float damage)
    {
        // The number appears 0.25 units above the generator, turned 90 degrees on x.
        Vector3 textPos = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
        currentHealth -= damage;
        // Damage is shown rounded, so 12.6 displays as 13.
        textmesh.SetText("" + Mathf.RoundToInt(damage));
        Instantiate(DamageTextNum, textPos, Quaternion.Euler(90.0f,0f,0f));
    }

    void Death()
    {
        if (tracker.generatorsDestroyed == true)
        {
            // The count rises only while the tracker's flag is set. With a total of 3, the third
            // death plays the objective sound.
            tracker.generatorsCurrent += 1;
            tracker.generatorCount.text = tracker.generatorsCurrent.ToString();
            if (tracker.generatorsCurrent == tracker.generatorsTotalNumber)
            {
                AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
            }
        }
        GetComponent<GeneratorScript>().enabled = false;
        Destroy(Turnoff);
        JsonStatsManager.instance.AddGenerator();


        foreach (GameObject Spawn in Spawner)
        {
            // A spawner shot down before its generator is already gone.
            if (!Spawn)
            {
                continue;
            }
         
        
            if (Spawn.GetComponent<EnemySpawner>())
            {
                // The death effect is taken from the pool by prefab name and placed at the
                // spawner.
                pool.SpawnObjectFromPool(Spawn.GetComponent<EnemySpawner>().deathVFX.name, Spawn.transform.position, Spawn.transform.rotation,Spawn.transform);
                Destroy(Spawn);
            }
            else
            {
                Destroy(Spawn);
            }
            
        }
        // Clearing removes the references to the destroyed spawners.
        Spawner.Clear();

        foreach(GameObject spawn in AddItems)
        {
            spawn.SetActive(true);
        }

    }
}

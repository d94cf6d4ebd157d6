/*
 * Keeps one scene-wide pooler that creates inactive copies of each configured prefab ahead of
 * time, keyed by tag, and hands them out in rotation. Each spawn takes the oldest object from its
 * tag's queue, places, activates and notifies it, then puts it straight back at the end of the
 * queue, so the queue never empties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectPooling : MonoBehaviour
{
    [Serializable]
    public class Pool
    {
        public string tag;
        public GameObject prefab;
        public int size;
    }
    public List<Pool> pools;
    public Dictionary<string, Queue<GameObject>> poolDictionary;
    bool poolsBuilt;

    public static ObjectPooling instance;

    void Awake()
    {
        // A second pooler destroys its own game object, which leaves the first one as instance.
        if (instance == null)
        {
            instance = this;
        }
        else
        if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Built here, or at the first spawn if another object spawns from its Awake or Start before
        // this Start has run.
        if (poolsBuilt)
        {
            return;
        }
        poolsBuilt = true;
        poolDictionary = new Dictionary<string, Queue<GameObject>>();

        foreach (Pool pool in pools)
        {
            Queue<GameObject> objectPool = new Queue<GameObject>();

            for (int i = 0; i < pool.size; i++)
            {
                GameObject obj = Instantiate(pool.prefab);
                obj.SetActive(false);
                objectPool.Enqueue(obj);
            }

            // If two pools share a tag, Add throws an ArgumentException.
            poolDictionary.Add(pool.tag, objectPool);

        }
    }

    public GameObject SpawnObjectFromPool(string tag, Vector3 position, Quaternion rotation, Transform parent)
    {
        if (!poolsBuilt)
        {
            Start();
        }
        if (!poolDictionary.ContainsKey(tag))
        {
            Debug.LogWarning("Pool with tag " + tag + " doesn't exist.");
            return null;
        }

        GameObject obj = poolDictionary[tag].Dequeue();

        bool bullet = tag.Contains("Bullet");
        bool tankBullet = tag.Contains("Tank Bullet");
        bool pulse = tag.Contains("Node_Pulse");
        bool rocket = tag.Contains("Rocket");
        // Only objects whose tag contains Bullet, Node_Pulse or Rocket are reparented: to parent,
        // or to the scene root for Xman Bullet. Any other object keeps its current parent.
        if ((bullet || tankBullet || pulse || rocket) )
        {
            if(tag == "Xman Bullet")
            {
                obj.transform.parent = null;
            }
            else
            {
                obj.transform.parent = parent;
            }
            
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);

        IPooledObject pooledObject = obj.GetComponent<IPooledObject>();

        if (pooledObject != null)
        {
            pooledObject.OnObjectSpawn();
        }

        // Example: with size 3, the fourth spawn returns the first object again, even if that
        // object is still in use.
        poolDictionary[tag].Enqueue(obj);

        return obj;
    }



}

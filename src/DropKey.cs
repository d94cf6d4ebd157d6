using UnityEngine;

public class DropKey : MonoBehaviour
{
    public GameObject Key;
    Vector3 positiononMap;
    float timer; 
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        positiononMap = transform.position;
        timer -= Time.deltaTime;
        // Timer starts at zero, so one key drops on the first frame, then one each second.
        if (timer <= 0) {
            SpawnKey();
            timer = 1;
        }
    }

    void SpawnKey () {
        Instantiate(Key, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
    }
}

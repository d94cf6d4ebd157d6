using UnityEngine;

public class simplerrotate : MonoBehaviour
{
    public float speed;
    public Vector3 axis;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Degrees per second around the local axis; the length of axis scales the rate.
        transform.Rotate(axis*speed*Time.deltaTime);
    }
}

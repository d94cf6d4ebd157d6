using UnityEngine;

public class simplerotate : MonoBehaviour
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
        // Spins around the local up axis at speed, on top of the axis rotation below.
        transform.Rotate(Vector3.up * speed * Time.deltaTime);
        transform.Rotate(axis*speed*Time.deltaTime);
    }
}

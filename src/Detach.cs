using UnityEngine;

public class Detach : MonoBehaviour
{
    void Start()
    {
        // Remove the GameObject from its parent
        gameObject.transform.parent = null; 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

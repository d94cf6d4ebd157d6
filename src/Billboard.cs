/*
 * Turns the object toward the camera tagged PlayerCamera, re-aiming only after more than 0.1
 * seconds have built up rather than every frame.
 */
using UnityEngine;

public class Billboard : MonoBehaviour
{
    Camera mainCam;
    float timer = 0;
    float tick = 0.1f;

    void Start()
    {
        mainCam = GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > tick)
        {
            transform.LookAt(mainCam.transform.position);
            timer = 0;
        }
        
    }
}

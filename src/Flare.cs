using UnityEngine;

/// <summary>
/// Fires forward at speed and plays the Wwise flare sound at launch.
/// </summary>
public class Flare : MonoBehaviour
{
    Rigidbody bullet;
    public float speed = 20.0f;

    // Start is called before the first frame update
    void Start()
    {
        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));

        AkSoundEngine.PostEvent("Play_FireFlare", gameObject);
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}

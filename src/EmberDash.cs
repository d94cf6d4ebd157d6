using UnityEngine;

public class EmberDash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Wwise event plays once, tied to this object, at first activation.
        AkSoundEngine.PostEvent("Play_Ember", gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;

public class DestroyDialogue : MonoBehaviour
{
    void Start()
    {

        if(SaveGame.instance.dial5)
        {
            Destroy(gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

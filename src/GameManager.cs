using UnityEngine;

public class GameManager : MonoBehaviour {
 
    public static GameManager instance;
    public bool survival;

    public void Awake() {
  
        // Singleton: the first instance is kept and any later copy destroys its whole GameObject.
        if (instance == null) {
            instance = this;
 
        }
         else if (instance != this) {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Survival mode is on when any object tagged SurvivalMode exists at Start; other scripts
        // read this flag in their own Start.
        if(GameObject.FindGameObjectWithTag("SurvivalMode"))
        {
            survival = true;
        }
    }
}

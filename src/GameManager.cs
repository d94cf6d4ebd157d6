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
        // Survival mode is on when any object tagged SurvivalMode exists when the scene wakes;
        // Player.Awake reads this flag.
        if(GameObject.FindGameObjectWithTag("SurvivalMode"))
        {
            survival = true;
        }
    }
}

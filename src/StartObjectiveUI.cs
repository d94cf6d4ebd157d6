using UnityEngine;

public class StartObjectiveUI : MonoBehaviour
{

    GameObject objectiveUI; //Objective UI GameObject

    // Start is called before the first frame update
    void Start()
    {
        objectiveUI = gameObject;

        // A time scale of 0 freezes physics and scaled time until StartLevel sets it back to 1.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartLevel()
    {
        objectiveUI.SetActive(false);
        Time.timeScale = 1;
    }
}

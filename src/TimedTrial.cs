using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown that runs while startPoint is inactive and time is left, and resets when endPoint
/// goes inactive or time runs out.
/// </summary>
public class TimedTrial : MonoBehaviour
{
    public GameObject startPoint;
    public GameObject endPoint;

    //UI that pops up when the player runs out of time.
    public GameObject outOfTimeUI;

    public Text timerText;
    public float timer;

    //Used to contain the inherited UI from the object
    private Text timeOutText;

    void Start()
    {
        timerText.enabled = false;

        outOfTimeUI.SetActive(false);
        timeOutText = outOfTimeUI.GetComponentInChildren<Text>();
    }

    //Start timer
    void Update()
    {
        // The start and end markers are expected to switch themselves off when the player passes
        // them, for example with TimedTrialTrigger.
        if (!startPoint.activeInHierarchy && timer > 0)
        {
            BeginTimer();
        }

        if (!endPoint.activeInHierarchy)
        {
            RestartTimer();
        }

        // RestartTimer sets the timer to 0, where the countdown stops, so the out-of-time UI shows
        // only once for each run.
        if (timer < 0)
        {
            timeOutText.text = "Out of Time";
            outOfTimeUI.SetActive(true);
           
            RestartTimer();
        }
    }

    //Timer method
    public void BeginTimer()
    {
        // The text is set before the decrement, so the display lags one frame behind the timer.
        timerText.text = timer.ToString("f0");
        timer -= Time.deltaTime;
        timerText.enabled = true;
    }

    //Restart timer and deactivate text
    public void RestartTimer()
    {
        timer = 0f;
        timerText.enabled = false;
    }
}

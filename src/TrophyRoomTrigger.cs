/*
 * Fills the trophy room's text fields with the saved play statistics once at Start, reading the
 * record from the JsonStatsManager singleton and writing one labelled count per field. A
 * PlayerInputActions set is built in Awake and enabled or disabled along with this component;
 * Awake runs before OnEnable, so the object exists when Enable is called.
 */
using UnityEngine;
using TMPro;
using UnityEngine.InputSystem;

public class TrophyRoomTrigger : MonoBehaviour
{
    public TextMeshProUGUI killsText;

    public TextMeshProUGUI shellNodeText;
    public TextMeshProUGUI speedNodeText;
    public TextMeshProUGUI tankNodeText;
    public TextMeshProUGUI splitNodeText;
    public TextMeshProUGUI pulsatingNodeText;
    public TextMeshProUGUI launcherNodeText;

    public TextMeshProUGUI boomBoxText;
    public TextMeshProUGUI keyRunnerText;

    public TextMeshProUGUI levelBeatenText;

    private GameObject thePlayer;
    private PlayerInputActions playerInput;

    private void Awake()
    {
        playerInput = new PlayerInputActions();
    }

    // Start is called before the first frame update
    void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        CheckFileToDisplayStats();
    }
    private void OnEnable()
    {
        playerInput.Enable();
    }

    private void OnDisable()
    {
        playerInput.Disable();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void CheckFileToDisplayStats()
    {
        // JsonStatsManager.instance must already be set by the time this Start runs.
        UseFile(JsonStatsManager.instance.returnFile());
    }

    private void UseFile(JsonStatsManager.Stats myStats)
    {
        // Each line puts a fixed label before the counter's ToString, so a count of 0 still shows,
        // for example as "Total Kills: 0".
        killsText.text = "Total Kills: " + myStats.enemiesKilledCounter.ToString();

        shellNodeText.text = "Shell Node Kills: " + myStats.shellNodeCounter.ToString();
        speedNodeText.text = "Speed Node Kills: " + myStats.speedNodeCounter.ToString();
        tankNodeText.text = "Tank Node Kills: " + myStats.tankNodeCounter.ToString();
        splitNodeText.text = "Split Node Kills: " + myStats.splitNodeCounter.ToString();
        pulsatingNodeText.text = "Pulsating Node Kills: " + myStats.pulsatingNodeCounter.ToString();

        boomBoxText.text = "BoomBox Node Kills: " + myStats.boomBoxCounter.ToString();

        launcherNodeText.text = "Launcher Node Kills: " + myStats.launcherCount.ToString();
        keyRunnerText.text = "Key Runner Node Kills: " + myStats.keyRunnerCount.ToString();
        

        // The total is a fixed 25, so a levelsBeaten of 7 reads "7/25 Levels Completed".
        levelBeatenText.text = myStats.levelsBeaten.ToString() + "/25 Levels Completed";
    }
}

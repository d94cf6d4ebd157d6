using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Tracks which objectives the current level uses, shows their counts on the player's canvas and
/// counts down TotalObjectiveCount as each one completes.
/// </summary>
public class ObjTrackerCollision : MonoBehaviour
{
    /// <summary>
    /// Each flag picks whether that objective is in play: Awake shows its UI row and counts it only
    /// when the flag is set, and Update only checks it for completion when the flag is set.
    /// </summary>
    [Header("UI Objectives")]
    //True if you want the player to complete the objective.
    //False makes the objective not show on screen
    public bool keysCollected;
    public bool enemiesKilled;
    public bool generatorsDestroyed;
    public bool spawnersObliterated;
    public bool boomboxesBopped;
    public bool roomsCleared;
    public bool bossesDefeated;
    public bool wallsDecimated;

    /// <summary>
    /// Target counts. Completion is tested with ==, so a current count that skips past its total
    /// never marks the objective done.
    /// </summary>
    [Header("Number Totals")]
    public int keyTotalNumber;
    public int enemiesTotalNumber;
    public int generatorsTotalNumber;
    public int spawnersTotalNumber;
    public int boomBoxTotalNumber;
    public int roomsTotalNumber;
    public int bossesTotalNumber;
    public int wallsTotalNumber;

    //These bools are the check to see if objectives are complete.
    //Gets set to true when the objective is completed.
    private bool KeyObj;
    private bool EnemyObj;
    private bool GeneratorObj;
    private bool SpawnerObj;
    private bool BoomboxObj;
    private bool RoomObj;
    private bool BossesObj;
    private bool WallsObj;

    //Totals that go on screen as the player completes challenges.
    public int keyCurrent;
    public int enemiesCurrent;
    public int generatorsCurrent;
    public int spawnersCurrent;
    public int boomboxCurrent;
    public int roomsCurrent;
    public int bossesCurrent;
    public int wallsCurrent;
    //Shows how many objectives needed.
    public int TotalObjectiveCount;

    //Game objects from the hierarchy that need to be disabled or enabled when the player picks a level.
    [HideInInspector] public GameObject keysCollectedObj;
    [HideInInspector] public GameObject enemiesKilledObj;
    [HideInInspector] public GameObject spawnersObj;
    [HideInInspector] public GameObject generatorsDestroyedObj;
    [HideInInspector] public GameObject boomBoxObj;
    [HideInInspector] public GameObject roomsClearedObj;
    [HideInInspector] public GameObject bossesDefeatedObj;
    [HideInInspector] public GameObject wallsClearedObj;

    [Header("TextMeshes")]
    //The texts that show on screen. Linked through the inspector
    public TextMeshProUGUI keysNeeded;
    public TextMeshProUGUI enemiesNeeded;
    public TextMeshProUGUI generatorsNeeded;
    public TextMeshProUGUI spawnersNeeded;
    public TextMeshProUGUI boomBoxNeeded;
    public TextMeshProUGUI roomsNeeded;
    public TextMeshProUGUI bossesNeeded;
    public TextMeshProUGUI wallsNeeded;
    public TextMeshProUGUI keyCount;
    public TextMeshProUGUI enemyCount;
    public TextMeshProUGUI generatorCount;
    public TextMeshProUGUI spawnerCount;
    public TextMeshProUGUI boomboxCount;
    public TextMeshProUGUI roomCount;
    public TextMeshProUGUI bossCount;
    public TextMeshProUGUI wallCount;
    //Do the same thing but disable the slash between the totals.
    private TextMeshProUGUI keysNeeded2;
    private TextMeshProUGUI enemiesNeeded2;
    private TextMeshProUGUI generatorsNeeded2;
    private TextMeshProUGUI spawnersNeeded2;
    private TextMeshProUGUI boomBoxNeeded2;
    private TextMeshProUGUI roomsNeeded2;
    private TextMeshProUGUI bossesNeeded2;
    private TextMeshProUGUI wallsNeeded2;

    /// <summary>
    /// Every Find here uses an absolute path under /Player/Canvas/ObjectiveTracker. If a row is
    /// renamed or missing, Find returns null and the next GetComponent or GetChild throws.
    /// </summary>
    private void Awake()
    {
        //LinkingCanvasObjs
        enemiesKilledObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Enemies Killed");
        keysCollectedObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Keys Collected");
        generatorsDestroyedObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Generators Killed");
        spawnersObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Spawners Obliterated");
        boomBoxObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Boomboxes Bopped");
        roomsClearedObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Rooms Cleared");
        bossesDefeatedObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Bosses Defeated");
        wallsClearedObj = GameObject.Find("/Player/Canvas/ObjectiveTracker/Walls Decimated");

        GameObject enemiesNeededGo = GameObject.Find("/Player/Canvas/ObjectiveTracker/Enemies Killed/TotalNumber");
        enemiesNeeded = enemiesNeededGo.GetComponent<TextMeshProUGUI>();

        // Child index 0 of each row is taken as the current-count text, so the child order inside
        // the row matters.
        GameObject enemyCountGO = enemiesKilledObj.transform.GetChild(0).gameObject;
        enemyCount = enemyCountGO.GetComponent<TextMeshProUGUI>();



        GameObject keysNeededGo = GameObject.Find("/Player/Canvas/ObjectiveTracker/Keys Collected/TotalNumber");
        keysNeeded = keysNeededGo.GetComponent<TextMeshProUGUI>();

        GameObject keyCountGo = keysCollectedObj.transform.GetChild(0).gameObject;
        keyCount = keyCountGo.GetComponent<TextMeshProUGUI>();



        GameObject generatorNeededGo = GameObject.Find("/Player/Canvas/ObjectiveTracker/Generators Killed/TotalNumber");
        generatorsNeeded = generatorNeededGo.GetComponent<TextMeshProUGUI>();

        GameObject generatorCountGO = generatorsDestroyedObj.transform.GetChild(0).gameObject;
        generatorCount = generatorCountGO.GetComponent<TextMeshProUGUI>();



        GameObject spawnerNeededGO = GameObject.Find("/Player/Canvas/ObjectiveTracker/Spawners Obliterated/TotalNumber");
        spawnersNeeded = spawnerNeededGO.GetComponent<TextMeshProUGUI>();

        GameObject spawnerCountGO = spawnersObj.transform.GetChild(0).gameObject;
        spawnerCount = spawnerCountGO.GetComponent<TextMeshProUGUI>();



        GameObject boomBoxNeededGO = GameObject.Find("/Player/Canvas/ObjectiveTracker/Boomboxes Bopped/TotalNumber");
        boomBoxNeeded = boomBoxNeededGO.GetComponent<TextMeshProUGUI>();

        GameObject boomBoxCountGO = boomBoxObj.transform.GetChild(0).gameObject;
        boomboxCount = boomBoxCountGO.GetComponent<TextMeshProUGUI>();



        GameObject roomNeededGO = GameObject.Find("/Player/Canvas/ObjectiveTracker/Rooms Cleared/TotalNumber");
        roomsNeeded = roomNeededGO.GetComponent<TextMeshProUGUI>();

        GameObject roomCountGO = roomsClearedObj.transform.GetChild(0).gameObject;
        roomCount = roomCountGO.GetComponent<TextMeshProUGUI>();



        GameObject bossNeededGO = GameObject.Find("/Player/Canvas/ObjectiveTracker/Bosses Defeated/TotalNumber");
        bossesNeeded = bossNeededGO.GetComponent<TextMeshProUGUI>();

        GameObject bossCountGO = bossesDefeatedObj.transform.GetChild(0).gameObject;
        bossCount = bossCountGO.GetComponent<TextMeshProUGUI>();



        GameObject wallNeededGO = GameObject.Find("/Player/Canvas/ObjectiveTracker/Walls Decimated/TotalNumber");
        wallsNeeded = wallNeededGO.GetComponent<TextMeshProUGUI>();

        GameObject wallCountGO = wallsClearedObj.transform.GetChild(0).gameObject;
        wallCount = wallCountGO.GetComponent<TextMeshProUGUI>();




        //naming weirdness lines these up with the slash. This makes the slash and totals disappear together
        GameObject enemiesNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Enemies Killed/NumberCollected");
        enemiesNeeded2 = enemiesNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject keysNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Keys Collected/NumberCollected");
        keysNeeded2 = keysNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject generatorsNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Generators Killed/NumberCollected");
        generatorsNeeded2 = generatorsNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject spawnersNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Spawners Obliterated/NumberCollected");
        spawnersNeeded2 = spawnersNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject boomBoxNeededGameObject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Boomboxes Bopped/NumberCollected");
        boomBoxNeeded2 = boomBoxNeededGameObject2.GetComponent<TextMeshProUGUI>();

        GameObject roomsNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Rooms Cleared/NumberCollected");
        roomsNeeded2 = roomsNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject bossesNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Bosses Defeated/NumberCollected");
        bossesNeeded2 = bossesNeededGameobject2.GetComponent<TextMeshProUGUI>();

        GameObject wallsNeededGameobject2 = GameObject.Find("/Player/Canvas/ObjectiveTracker/Walls Decimated/NumberCollected");
        wallsNeeded2 = wallsNeededGameobject2.GetComponent<TextMeshProUGUI>();




        //This checks if the player picked a level with keys. Is so, the TMP will show and shows the total number of keys the player needs to get.
        //Else it hides the UI image.
        if (keysCollected == false)
        {
            // A disabled objective only hides its row. Its counter text is left unset and it does
            // not add to TotalObjectiveCount.
            keysCollectedObj.SetActive(false);
        }
        else if (keysCollected == true)
        {
            keysCollectedObj.SetActive(true);
            keyCount.text = keyCurrent.ToString();
            keysNeeded.text = keyTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where killing enemies is required. If so, the TMP will show and shows the total number of enemies the player needs to kill.
        //Else it hides the UI image.
        if (enemiesKilled == false)
        {
            enemiesKilledObj.SetActive(false);
        }
        else if (enemiesKilled == true)
        {
            enemiesKilledObj.SetActive(true);
            enemyCount.text = enemiesCurrent.ToString();
            enemiesNeeded.text = enemiesTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where killing generators is required. If so, the TMP will show and shows the total number of generators the player needs to destroy.
        //Else it hides the UI image.
        if (generatorsDestroyed == false)
        {
            generatorsDestroyedObj.SetActive(false);
        }
        else if (generatorsDestroyed == true)
        {
            generatorsDestroyedObj.SetActive(true);
            generatorCount.text = generatorsCurrent.ToString();
            generatorsNeeded.text = generatorsTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where killing spawners is required. If so, the TMP will show and shows the total number of spawners the player needs to destroy.
        //Else it hides the UI image.
        if (spawnersObliterated == false)
        {
            spawnersObj.SetActive(false);
        }
        else if (spawnersObliterated == true)
        {
            spawnersObj.SetActive(true);
            spawnerCount.text = spawnersCurrent.ToString();
            spawnersNeeded.text = spawnersTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where boombox is required. If so, the TMP will show and shows the total number of boomboxes the player needs to destroy.
        //Else it hides the UI image.
        if (boomboxesBopped == false)
        {
            boomBoxObj.SetActive(false);
        }
        else if (boomboxesBopped == true)
        {
            boomBoxObj.SetActive(true);
            boomboxCount.text = boomboxCurrent.ToString();
            boomBoxNeeded.text = boomBoxTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where rooms are required. If so, the TMP will show and shows the total number of rooms the player needs to clear.
        //Else it hides the UI image.
        if (roomsCleared == false)
        {
            roomsClearedObj.SetActive(false);
        }
        else if (roomsCleared == true)
        {
            roomsClearedObj.SetActive(true);
            roomCount.text = roomsCurrent.ToString();
            roomsNeeded.text = roomsTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }



        //This checks if the player picked a level where bosses are required. If so, the TMP will show and shows the total number of bosses the player needs to defeat.
        //Else it hides the UI image.
        if (bossesDefeated == false)
        {
            bossesDefeatedObj.SetActive(false);
            
        }
        else if (bossesDefeated == true)
        {
            // Unlike the other objectives, bosses do not raise TotalObjectiveCount, and Update has
            // no completion check for bosses.
            bossesDefeatedObj.SetActive(true);
            bossCount.text = bossesCurrent.ToString();
            bossesNeeded.text = bossesTotalNumber.ToString();
        }



        //This checks if the player picked a level where destorying walls are required. If so, the TMP will show and shows the total number of walls the player needs to destroy.
        //Else it hides the UI image.
        if (wallsDecimated == false)
        {
            wallsClearedObj.SetActive(false);
        }
        else if (wallsDecimated == true)
        {
            wallsClearedObj.SetActive(true);
            wallCount.text = wallsCurrent.ToString();
            wallsNeeded.text = wallsTotalNumber.ToString();

            //raises the total objective count
            TotalObjectiveCount++;
        }
    }

    /// <summary>
    /// Each block runs once per objective, guarded by its latch. The order matters because the
    /// generator block returns early and would skip everything after it.
    /// </summary>
    private void Update()
    {
        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        if (enemiesKilled == true && enemiesCurrent == enemiesTotalNumber && EnemyObj == false)
        {
            // The enemies row is the only one hidden on completion; the other rows stay visible.
            enemiesKilledObj.SetActive(false);
            EnemyObj = true;
            TotalObjectiveCount--;
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        if (spawnersObliterated == true && spawnersCurrent == spawnersTotalNumber && SpawnerObj == false)
        {
            SpawnerObj = true;
            TotalObjectiveCount--;
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        //Checks the build index to see if the level is level 7. If so don't activate. Only on level 7 see Modular Level 3 game object
        if (keysCollected == true && keyCurrent == keyTotalNumber && KeyObj == false)
        {
            // In scene 7 a finished key objective is never latched or counted; the checks below
            // still run.
            if (SceneManager.GetActiveScene().buildIndex != 7)
            {
                KeyObj = true;
                TotalObjectiveCount--;
            }
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        if (wallsDecimated == true && wallsCurrent == wallsTotalNumber && WallsObj == false)
        {
            WallsObj = true;
            TotalObjectiveCount--;
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        if (boomboxesBopped == true && boomboxCurrent == boomBoxTotalNumber && BoomboxObj == false)
        {
            BoomboxObj = true;
            TotalObjectiveCount--;
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        if (roomsCleared == true && roomsCurrent == roomsTotalNumber && RoomObj == false)
        {
            RoomObj = true;
            TotalObjectiveCount--;
        }

        //Checks if the current amount of kills is equal to the current amount needed and checks if the object hasn't been completed
        //Decreases the totalobjective count
        //Checks the build index to see if the level is level 12. If so don't activate. Only on level 12 see Modular Level 2 game object
        if (generatorsDestroyed == true && generatorsCurrent == generatorsTotalNumber && GeneratorObj == false)
        {
            // In scene 12 a finished generator objective is never latched or counted. This is the
            // last check, so nothing else is skipped.
            if (SceneManager.GetActiveScene().buildIndex == 12)
            {
                return;
            }
            GeneratorObj = true;
            TotalObjectiveCount--;
        }
    }
}

/*
 * Drives the main menu, including its panels, save-slot summaries and scene launches. Awake builds
 * the input actions, and OnEnable and OnDisable switch them on and off, so Awake has to run first.
 * Start reads all three save slots from JsonStatsManager.instance and writes a level name, skill
 * and stat counts, and a completion percentage for each slot. Button handlers show one panel and
 * hide the others, mark one save slot in SaveGame.instance, or load a scene by build index. Update
 * watches one input action and closes whatever panel is open, returning focus to FirstButton.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    //main menu reference stuff
    public GameObject MainMenuScreen;
    /// <summary>
    /// The button the EventSystem reselects whenever a panel is closed from Update, so controller
    /// navigation always has a focused element.
    /// </summary>
    public GameObject FirstButton;
    public GameObject Save1;
    public GameObject DeleteFile_1;
    public GameObject Save2;
    public GameObject DeleteFile_2;
    public GameObject Save3;
    public GameObject DeleteFile_3;
    public GameObject S1Tab;
    public GameObject InfoTab;
    public GameObject Controls;
    public GameObject Credits;
    public EventSystem Events;

    //vars for menus and input system
    private PlayerInputActions inputAction;

    public TextMeshProUGUI SaveSlot1SkillPointText;
    public TextMeshProUGUI SaveSlot2SkillPointText;
    public TextMeshProUGUI SaveSlot3SkillPointText;

    public TextMeshProUGUI Slot1StatsPointText;
    public TextMeshProUGUI Slot2StatsPointText;
    public TextMeshProUGUI Slot3StatsPointText;

    public TextMeshProUGUI SaveSlot1LvlPrcntCompleteText;
    public TextMeshProUGUI SaveSlot2LvlPrcntCompleteText;
    public TextMeshProUGUI SaveSlot3LvlPrcntCompleteText;

    //save and load vars
    public TextMeshProUGUI SaveSlot1LvlText;
    public TextMeshProUGUI SaveSlot2LvlText;
    public TextMeshProUGUI SaveSlot3LvlText;

    /// <summary>
    /// The input actions object is created here and not in a field initializer. OnEnable calls
    /// Enable on it, and Unity runs Awake before OnEnable on the same object, so it is never null
    /// there.
    /// </summary>
    private void Awake()
    {
        inputAction = new PlayerInputActions();
    }

    private void Start()
    {
        // Walks the slot's doors in order. Every unlocked door and the first locked one write
        // their name, and then the loop stops, so the label ends on the first locked door's level.
        // Example: doors [true, true, false, ...] writes indices 0, 1 and 2, ending on "Circuit
        // System". If all doors are unlocked, the label shows the last index, and an empty array
        // leaves the text untouched. JsonStatsManager.instance and each saveSlot must already
        // exist when Start runs.
        for (int i = 0; i < JsonStatsManager.instance.saveSlot1.levelDoors.Length; i++)
        {
            if (JsonStatsManager.instance.saveSlot1.levelDoors[i] == true)
            {
                GetLastLevelBeaten(i, SaveSlot1LvlText);
            }
            else
            {
                GetLastLevelBeaten(i, SaveSlot1LvlText);
                break;
            }
        }
        for (int i = 0; i < JsonStatsManager.instance.saveSlot2.levelDoors.Length; i++)
        {
            if (JsonStatsManager.instance.saveSlot2.levelDoors[i] == true)
            {
                GetLastLevelBeaten(i, SaveSlot2LvlText);
            }
            else
            {
                GetLastLevelBeaten(i, SaveSlot2LvlText);
                break;
            }
        }
        for (int i = 0; i < JsonStatsManager.instance.saveSlot3.levelDoors.Length; i++)
        {
            if (JsonStatsManager.instance.saveSlot3.levelDoors[i] == true)
            {
                GetLastLevelBeaten(i, SaveSlot3LvlText);
            }
            else
            {
                GetLastLevelBeaten(i, SaveSlot3LvlText);
                break;
            }
        }

        // The totals are shown against fixed maxima of 16 skill points and 30 stat points. Nothing
        // here clamps a value above those limits.
        SaveSlot1SkillPointText.text = JsonStatsManager.instance.saveSlot1.totalSkillPoints + "/16";
        SaveSlot2SkillPointText.text = JsonStatsManager.instance.saveSlot2.totalSkillPoints + "/16";
        SaveSlot3SkillPointText.text = JsonStatsManager.instance.saveSlot3.totalSkillPoints + "/16";

        Slot1StatsPointText.text = JsonStatsManager.instance.saveSlot1.totalStatPoints + "/30";
        Slot2StatsPointText.text = JsonStatsManager.instance.saveSlot2.totalStatPoints + "/30";
        Slot3StatsPointText.text = JsonStatsManager.instance.saveSlot3.totalStatPoints + "/30";

        // Integer arithmetic over a fixed count of 25 levels. Multiplying before dividing keeps
        // precision, so 7 beaten gives 700 / 25 = 28% and 3 gives 12%. A value that is not a
        // multiple of 25 / 100 rounds down.
        SaveSlot1LvlPrcntCompleteText.text = (JsonStatsManager.instance.saveSlot1.levelsBeaten * 100) / 25 + "%";
        SaveSlot2LvlPrcntCompleteText.text = (JsonStatsManager.instance.saveSlot2.levelsBeaten * 100) / 25 + "%";
        SaveSlot3LvlPrcntCompleteText.text = (JsonStatsManager.instance.saveSlot3.levelsBeaten * 100) / 25 + "%";
    }


    /// <summary>
    /// Maps a door index from 0 to 24 to a display name and writes it into the given label. An
    /// index outside that range matches no branch and leaves the label's current text as it was.
    /// </summary>
    private void GetLastLevelBeaten(int levelIndex, TextMeshProUGUI name)
    {
        if (levelIndex == 0)
        {
            name.text = "Solid State";
        }
        if (levelIndex == 1)
        {
            name.text = "Toxic Drive";
        }
        if (levelIndex == 2)
        {
            name.text = "Circuit System";
        }
        if (levelIndex == 3)
        {
            name.text = " Assembly Circuit";
        }
        if (levelIndex == 4)
        {
            name.text = "Operation: Turbulence";
        }
        if (levelIndex == 5)
        {
            name.text = "BladeWay";
        }
        if (levelIndex == 6)
        {
            name.text = "Split Stream";
        }
        if (levelIndex == 7)
        {
            name.text = "Generator Room";
        }
        if (levelIndex == 8)
        {
            name.text = "Connector Bridge";
        }
        if (levelIndex == 9)
        {
            name.text = "Operaton: Trojan";
        }
        if (levelIndex == 10)
        {
            name.text = "BreakOut!";
        }
        if (levelIndex == 11)
        {
            name.text = "Data Packet";
        }
        if (levelIndex == 12)
        {
            name.text = "Compression Layer";
        }
        if (levelIndex == 13)
        {
            name.text = "Synapse Loop";
        }
        if (levelIndex == 14)
        {
            name.text = "Operation: Quarantine";
        }
        if (levelIndex == 15)
        {
            name.text = "Android Factory";
        }
        if (levelIndex == 16)
        {
            name.text = "Bit Cache";
        }
        if (levelIndex == 17)
        {
            name.text = "Node Network";
        }
        if (levelIndex == 18)
        {
            name.text = "Protocol Arena";
        }
        if (levelIndex == 19)
        {
            name.text = "Operation: Corruption";
        }
        if (levelIndex == 20)
        {
            name.text = "Gauntlet Chamber";
        }
        if (levelIndex == 21)
        {
            name.text = "Ruby Terminal";
        }
        if (levelIndex == 22)
        {
            name.text = "Graphical Link";
        }
        if (levelIndex == 23)
        {
            name.text = "Fire Wire";
        }
        if (levelIndex == 24)
        {
            name.text = "Operation: T.O.M";
        }
    }

    /// <summary>
    /// Pairs with OnDisable so the input actions only read input while this menu object is active.
    /// </summary>
    private void OnEnable()
    {
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }
    private void Update()
    {
        // Each block fires when the action was triggered this frame and that panel is open. It
        // hides every panel and refocuses FirstButton. SetActive(false) takes effect immediately,
        // so once one block runs, the later blocks see inactive panels and do not repeat the work
        // in the same frame.
        if (inputAction.PlayerControls.PowerActive2.triggered && Save1.activeInHierarchy)
        {
            Save1.SetActive(false);
            Save2.SetActive(false);
            Save3.SetActive(false);
            // Only this block, reached while the save slots are showing, also hides the three
            // delete buttons.
            DeleteFile_1.SetActive(false);
            DeleteFile_2.SetActive(false);
            DeleteFile_3.SetActive(false);
            S1Tab.SetActive(false);
            InfoTab.SetActive(false);
            Controls.SetActive(false);
            Credits.SetActive(false);
            Events.SetSelectedGameObject(FirstButton);
        }
        if (inputAction.PlayerControls.PowerActive2.triggered && S1Tab.activeInHierarchy)
        {
            Save1.SetActive(false);
            Save2.SetActive(false);
            Save3.SetActive(false);
            S1Tab.SetActive(false);
            InfoTab.SetActive(false);
            Controls.SetActive(false);
            Credits.SetActive(false);
            Events.SetSelectedGameObject(FirstButton);
        }
        if (inputAction.PlayerControls.PowerActive2.triggered && InfoTab.activeInHierarchy)
        {
            Save1.SetActive(false);
            Save2.SetActive(false);
            Save3.SetActive(false);
            S1Tab.SetActive(false);
            InfoTab.SetActive(false);
            Controls.SetActive(false);
            Credits.SetActive(false);
            Events.SetSelectedGameObject(FirstButton);
        }
        if (inputAction.PlayerControls.PowerActive2.triggered && Controls.activeInHierarchy)
        {
            Save1.SetActive(false);
            Save2.SetActive(false);
            Save3.SetActive(false);
            S1Tab.SetActive(false);
            InfoTab.SetActive(false);
            Controls.SetActive(false);
            Credits.SetActive(false);
            Events.SetSelectedGameObject(FirstButton);
        }
        if (inputAction.PlayerControls.PowerActive2.triggered && Credits.activeInHierarchy)
        {
            Save1.SetActive(false);
            Save2.SetActive(false);
            Save3.SetActive(false);
            S1Tab.SetActive(false);
            InfoTab.SetActive(false);
            Controls.SetActive(false);
            Credits.SetActive(false);
            Events.SetSelectedGameObject(FirstButton);
        }
    }

    /// <summary>
    /// LoadScene replaces the current scene with build index 1. The switch completes in a later
    /// frame, so statements after a call to this still run.
    /// </summary>
    public void StartGame()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Shows the three save slots with their delete buttons, hides every other panel and plays the
    /// accept sound. Survival, Information, Credits1 and Controls1 follow the same pattern, each
    /// showing one panel.
    /// </summary>
    public void Story()
    {
        Save1.SetActive(true);
        Save2.SetActive(true);
        Save3.SetActive(true);
        DeleteFile_1.SetActive(true);
        DeleteFile_2.SetActive(true);
        DeleteFile_3.SetActive(true);
        S1Tab.SetActive(false);
        InfoTab.SetActive(false);
        Controls.SetActive(false);
        Credits.SetActive(false);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    public void Survival()
    {
        Save1.SetActive(false);
        Save2.SetActive(false);
        Save3.SetActive(false);
        DeleteFile_1.SetActive(false);
        DeleteFile_2.SetActive(false);
        DeleteFile_3.SetActive(false);
        S1Tab.SetActive(true);
        InfoTab.SetActive(false);
        Controls.SetActive(false);
        Credits.SetActive(false);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    public void Information()
    {
        Save1.SetActive(false);
        Save2.SetActive(false);
        Save3.SetActive(false);
        DeleteFile_1.SetActive(false);
        DeleteFile_2.SetActive(false);
        DeleteFile_3.SetActive(false);
        S1Tab.SetActive(false);
        InfoTab.SetActive(true);
        Controls.SetActive(false);
        Credits.SetActive(false);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    /// <summary>
    /// Unlike the other panel methods, this hides every panel it manages and shows none of them.
    /// </summary>
    public void Settings1()
    {
        Save1.SetActive(false);
        Save2.SetActive(false);
        Save3.SetActive(false);
        DeleteFile_1.SetActive(false);
        DeleteFile_2.SetActive(false);
        DeleteFile_3.SetActive(false);
        S1Tab.SetActive(false);
        InfoTab.SetActive(false);
        Controls.SetActive(false);
        Credits.SetActive(false);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    public void Credits1()
    {
        Save1.SetActive(false);
        Save2.SetActive(false);
        Save3.SetActive(false);
        DeleteFile_1.SetActive(false);
        DeleteFile_2.SetActive(false);
        DeleteFile_3.SetActive(false);
        S1Tab.SetActive(false);
        InfoTab.SetActive(false);
        Controls.SetActive(false);
        Credits.SetActive(true);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    public void Controls1()
    {
        Save1.SetActive(false);
        Save2.SetActive(false);
        Save3.SetActive(false);
        DeleteFile_1.SetActive(false);
        DeleteFile_2.SetActive(false);
        DeleteFile_3.SetActive(false);
        S1Tab.SetActive(false);
        InfoTab.SetActive(false);
        Controls.SetActive(true);
        Credits.SetActive(false);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    /// <summary>
    /// Exactly one slot flag ends up true, so SaveGame.instance knows which file the loaded scene
    /// should use. The flags must be set before StartGame so they are already in place when the
    /// next scene loads.
    /// </summary>
    public void SelectFile1()
    {
        SaveGame.instance.saveSlot1 = true;
        SaveGame.instance.saveSlot2 = false;
        SaveGame.instance.saveSlot3 = false;
        StartGame();
        // Still plays because StartGame's scene load only completes in a later frame.
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }

    public void SelectFile2()
    {
        SaveGame.instance.saveSlot2 = true;
        SaveGame.instance.saveSlot1 = false;
        SaveGame.instance.saveSlot3 = false;
        StartGame();
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }

    public void SelectFile3()
    {
        SaveGame.instance.saveSlot3 = true;
        SaveGame.instance.saveSlot2 = false;
        SaveGame.instance.saveSlot1 = false;
        StartGame();
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }

    /// <summary>
    /// Goes straight to build index 10 with a blocking load, bypassing LoadLevel's loading screen.
    /// </summary>
    public void SurvivalModeStart()
    {
        SceneManager.LoadScene(10);
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
    public void Quit()
    {
        // Application.Quit has no effect in the Editor. In a build, the sound event posted after
        // it may not be heard before the application exits.
        Application.Quit();
        AkSoundEngine.PostEvent("Play_Accept", this.gameObject);
    }
}

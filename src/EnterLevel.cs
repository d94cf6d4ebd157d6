/*
 * Drives one level portal in a hub. On Start it uses SaveGame's completed-levels array and
 * JsonStatsManager's per-world counts to decide whether this door (levelDoor) is unlocked or
 * completed, and spawns the matching portal prefab. When the player walks into the trigger it
 * shows a prompt panel. A locked door shows "Locked" with no play button. An unlocked door shows
 * an invitation plus the objective icons and target counts for this door, and hands theLevel to
 * the scene's LoadLevel as its buildIndex. Leaving the trigger hides the prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class EnterLevel : MonoBehaviour
{
    /// <summary>
    /// Build index handed to LoadLevel when the unlocked prompt is shown; it is set separately from
    /// levelDoor.
    /// </summary>
    public int theLevel;
    public GameObject enterLevelText;
    public GameObject playButton;
    public TextMeshProUGUI textLevel;
    /// <summary>
    /// Objective icons indexed by position. The door branches below reach index 7, so the array
    /// needs at least eight entries, each with a TextMeshProUGUI in its children for the count.
    /// </summary>
    public GameObject[] lvlObjectives;
    /// <summary>
    /// Scratch values only: each door branch assigns them and immediately writes them into the icon
    /// text, and nothing else in this class reads them.
    /// </summary>
    int objCount;
    int objCount2;
    int objCount3;
    int objCount4;
    private LoadLevel manageLevel;
    public GameObject unlockedPortal;
    public GameObject lockedPortal;
    public GameObject completedPortal;
    /// <summary>
    /// 1-based door number. It selects the unlock rule in LevelDoors, pairs with
    /// levelsDone[levelDoor - 1] in checkLevels, and picks the objective layout on entry.
    /// </summary>
    public int levelDoor;

    /// <summary>
    /// isLocked starts true in Start and is only ever cleared by LevelDoors; isCompleted is only
    /// set by checkLevels.
    /// </summary>
    bool isLocked;
    bool isCompleted;
    private void Start()
    {
        // Locked by default, so any door number without an unlock rule, or whose condition fails,
        // stays locked.
        isLocked = true;
        manageLevel = FindObjectOfType<LoadLevel>();
        LevelDoors();
        // Must run before the portal choice below, because the else-branch reads isCompleted;
        // checkLevels spawns the completed portal itself.
        checkLevels();
        // Example: door 3 with levelsDone[0] true and levelsDone[2] false gets the unlocked portal
        // here. With levelsDone[2] also true, checkLevels has already spawned the completed portal
        // and nothing more is spawned here.
        if(isLocked)
        {
            Instantiate(lockedPortal, gameObject.transform.position, gameObject.transform.rotation);
        }
        else if(!isCompleted)
        {
            Instantiate(unlockedPortal, gameObject.transform.position, gameObject.transform.rotation);
        }
    }
    /// <summary>
    /// Reacts only to colliders tagged Player, and uses the isLocked value fixed in Start rather
    /// than re-reading the save on entry.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            enterLevelText.SetActive(true);

            if (isLocked)
            {

                // Every objective icon is hidden first, so only the ones switched on by the branch
                // for this door remain visible.
                for (int i = 0; i < lvlObjectives.Length; i++)
                {

                    lvlObjectives[i].SetActive(false);
                }
                textLevel.text = "Locked";
                // On this branch buildIndex is left untouched and the play button is hidden.
                playButton.SetActive(false);

            }
            else
            {

                for (int i = 0; i < lvlObjectives.Length; i++)
                {

                    lvlObjectives[i].SetActive(false);
                }


                // LoadLevel is found once in Start with FindObjectOfType; the last unlocked door
                // the player entered decides what buildIndex holds.
                manageLevel.buildIndex = theLevel;
                textLevel.text = "Teleport to this World?";
                playButton.SetActive(true);

                // Each branch shows specific icon slots with target counts. For example, door 9
                // shows slots 2, 3 and 5 with 2, 20 and 1.
                if (levelDoor == 1)
                {
                    
                    // GetComponentInChildren is called after SetActive(true), so the icon is
                    // already active when its count text is looked up.
                    lvlObjectives[3].SetActive(true);
                    objCount = 9;
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                if (levelDoor == 2)
                {
                    lvlObjectives[3].SetActive(true);
                    objCount = 3;
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                if (levelDoor == 3)
                {
                    lvlObjectives[0].SetActive(true);
                    objCount = 3;
                    lvlObjectives[0].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                if (levelDoor == 4)
                {
                    lvlObjectives[4].SetActive(true);
                    objCount = 8;
                    lvlObjectives[4].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                // Door 5 shows two icons, slots 5 and 6, with counts 3 and 1; objCount2 carries
                // the second value.
                if (levelDoor == 5)
                {
                    lvlObjectives[5].SetActive(true);
                    lvlObjectives[6].SetActive(true);
                    objCount = 3;
                    objCount2 = 1;
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[6].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                }
                if (levelDoor == 6)
                {
                    lvlObjectives[0].SetActive(true);
                    // Doors 3 and 6 share the same layout: slot 0 with a count of 3.
                    objCount = 3;
                    lvlObjectives[0].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                if (levelDoor == 7)
                {
                    lvlObjectives[2].SetActive(true);
                    objCount = 4;
                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
                if (levelDoor == 8)
                {
                    lvlObjectives[0].SetActive(true);
                    lvlObjectives[2].SetActive(true);
                    objCount = 1;
                    objCount2 = 4;
                    lvlObjectives[0].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                }
                // Door 9 leaves objCount unset and uses objCount2 to objCount4 for its three
                // icons; the field names do not correspond to slot numbers.
                if (levelDoor == 9)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    objCount2 = 2;
                    objCount3 = 20;
                    objCount4 = 1;
                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount3.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount4.ToString();
                }
                if (levelDoor == 10)
                {
                    lvlObjectives[3].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    lvlObjectives[6].SetActive(true);
                    objCount = 13;
                    objCount2 = 1;
                    objCount3 = 1;
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                    lvlObjectives[6].GetComponentInChildren<TextMeshProUGUI>().text = objCount3.ToString();
                }
                // Door 11 uses slot 7, the highest index any branch touches, with a target of 152.
                if (levelDoor == 11)
                {
                    lvlObjectives[7].SetActive(true);
                    
                    objCount = 152;
                    lvlObjectives[7].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();

                }
                if (levelDoor == 12)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    objCount = 5;
                    objCount2 = 15;

                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();

                }
                if (levelDoor == 13)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    objCount = 2;
                    objCount2 = 23;

                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();


                }
                // Door 14 shows slots 0, 1 and 5 with 1, 100 and 1; it is the only branch that
                // uses slot 1.
                if (levelDoor == 14)
                {
                    lvlObjectives[0].SetActive(true);
                    lvlObjectives[1].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    objCount = 1;
                    objCount2 = 100;
                    objCount3 = 1;

                    lvlObjectives[0].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[1].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount3.ToString();


                }
                if (levelDoor == 15)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[6].SetActive(true);
                    objCount = 4;
                    objCount2 = 1;

                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[6].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();


                }
                if (levelDoor == 16)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    objCount = 4;
                    objCount2 = 16;
                    objCount3 = 1;

                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount3.ToString();


                }
                if (levelDoor == 17)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    objCount = 3;
                    objCount2 = 20;


                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();


                }
                if (levelDoor == 18)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    objCount = 5;
                    objCount2 = 2;


                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();


                }
                if (levelDoor == 19)
                {
                    lvlObjectives[5].SetActive(true);
                    objCount = 4;


                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();

                }
                if (levelDoor == 20)
                {
                    lvlObjectives[6].SetActive(true);
                    objCount = 2;


                    lvlObjectives[6].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();

                }
                // The sequence jumps from 20 to 22. Door 21 has no objective branch, so its prompt
                // shows no icons.
                if (levelDoor == 22)
                {
                    lvlObjectives[2].SetActive(true);
                    objCount = 3;


                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();

                }
                if (levelDoor == 23)
                {
                    lvlObjectives[2].SetActive(true);
                    lvlObjectives[3].SetActive(true);
                    lvlObjectives[5].SetActive(true);
                    objCount = 4;
                    objCount2 = 10;
                    objCount3 = 2;


                    lvlObjectives[2].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[3].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();
                    lvlObjectives[5].GetComponentInChildren<TextMeshProUGUI>().text = objCount3.ToString();


                }
                if (levelDoor == 24)
                {
                    lvlObjectives[0].SetActive(true);
                    lvlObjectives[4].SetActive(true);
                    objCount = 1;
                    objCount2 = 14;


                    lvlObjectives[0].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                    lvlObjectives[4].GetComponentInChildren<TextMeshProUGUI>().text = objCount2.ToString();


                }
                if (levelDoor == 25)
                {
                    lvlObjectives[6].SetActive(true);
                    objCount = 1;


                    lvlObjectives[6].GetComponentInChildren<TextMeshProUGUI>().text = objCount.ToString();
                }
            }
        }
    }
    /// <summary>
    /// Only the prompt panel is hidden; the objective icons keep their state until the next entry
    /// resets them.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            enterLevelText.SetActive(false);
        }
    }
    /// <summary>
    /// Example: levelDoor 6 checks levelsDone[5]; if that is true, isCompleted is set and the
    /// completed portal is instantiated. A door number of 0 or less, or beyond the array length,
    /// never matches.
    /// </summary>
    public void checkLevels()
    {
        // levelsDone is read from SaveGame.instance, which must exist before Start. At most one
        // portal is instantiated, because only the index i = levelDoor - 1 can match.
        for (int i = 0; i < SaveGame.instance.levelsDone.Length; i++)
        {
            if (SaveGame.instance.levelsDone[i] == true && levelDoor == i + 1)
            {
                isCompleted = true;
                Instantiate(completedPortal, gameObject.transform.position, gameObject.transform.rotation);
            }
        }
    }

    /// <summary>
    /// Unlock rules, checked one after another. Door 1 is always open. Doors 2–4 need
    /// levelsDone[0], 6–9 need levelsDone[4], 11–14 need levelsDone[9], 16–19 need levelsDone[14]
    /// and 21–24 need levelsDone[19]. That is, each group opens once door 1, 5, 10, 15 or 20 is
    /// done. Doors 5, 10, 15, 20 and 25 instead need at least 3 in the matching world count. Any
    /// other number stays locked.
    /// </summary>
    public void LevelDoors()
    {
        if (levelDoor == 1)
        {
           
            isLocked = false;
        }
        if (levelDoor == 2)
        {
            // Index 0 is the completion flag that checkLevels pairs with door 1.
            if (SaveGame.instance.levelsDone[0] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 3)
        {
            if (SaveGame.instance.levelsDone[0] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 4)
        {
            if (SaveGame.instance.levelsDone[0] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 6)
        {
            // Index 4 is door 5's completion flag under the levelDoor = index + 1 pairing.
            if (SaveGame.instance.levelsDone[4] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 7)
        {
            if (SaveGame.instance.levelsDone[4] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 8)
        {
            if (SaveGame.instance.levelsDone[4] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 9)
        {
            if (SaveGame.instance.levelsDone[4] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 11)
        {

            if (SaveGame.instance.levelsDone[9] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 12)
        {

            if (SaveGame.instance.levelsDone[9] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 13)
        {

            if (SaveGame.instance.levelsDone[9] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 14)
        {

            if (SaveGame.instance.levelsDone[9] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 16)
        {

            if (SaveGame.instance.levelsDone[14] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 17)
        {

            if (SaveGame.instance.levelsDone[14] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 18)
        {

            if (SaveGame.instance.levelsDone[14] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 19)
        {

            if (SaveGame.instance.levelsDone[14] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 21)
        {

            if (SaveGame.instance.levelsDone[19] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 22)
        {

            if (SaveGame.instance.levelsDone[19] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 23)
        {

            if (SaveGame.instance.levelsDone[19] == true)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 24)
        {

            if (SaveGame.instance.levelsDone[19] == true)
            {
                isLocked = false;
            }
        }
        // These five doors read the save file through JsonStatsManager.instance.returnFile()
        // rather than SaveGame. Example: door 10 with world2lvlCount 2 stays locked, while 3 or
        // more unlocks it.
        if (levelDoor == 5)
        {
            if(JsonStatsManager.instance.returnFile().world1lvlCount>=3)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 10)
        {
            if (JsonStatsManager.instance.returnFile().world2lvlCount>= 3)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 15)
        {
            if (JsonStatsManager.instance.returnFile().world3lvlCount>= 3)
            {
                isLocked = false;
            }
        }
        if (levelDoor == 20)
        {
            if (JsonStatsManager.instance.returnFile().world4lvlCount >= 3)
            {
                isLocked = false;
            }
        }
        // Door 25 uses world5lvlCount with the same threshold of 3.
        if (levelDoor == 25)
        {
            if (JsonStatsManager.instance.returnFile().world5lvlCount >= 3)
            {
                isLocked = false;
            }
        }
    }
}

/*
 * A buyable survival door. When it is bought with currency or opened by the power-start event, it
 * unlocks the rooms listed in IdOfRoomsToOpen, activates their spawners and hides itself. Unlocked
 * rooms then add their spawners to SpawnManager.ViableSpawners. SurvDoorTrigger calls
 * SetKeybindAndUI on entry, which builds the prompt from the active control scheme's interact bind
 * and the text cached in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class SurvivalDoor : IPurchasable
{
    /// <summary>
    /// Matched against Room.ThisRoomID; an ID with no matching room does nothing.
    /// </summary>
    public int[] IdOfRoomsToOpen;
    public bool OpensWithPower;

    [Header("Blah")]
    public SurvStatsManager statsManager;
    public SpawnManager spawnManager;
    public LevelManager levelManager;
    public UIManager uiManager;
    string keybind;
    string thisUIText;

    void Awake()
    {
        // Requires objects tagged "UIManager" and "Player" to exist, with UIManager and
        // PlayerInput components, when Awake runs.
        uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
        PlayerInput = GameObject.FindWithTag("Player").GetComponent<PlayerInput>();
    }

    void Start()
    {
        // The base text is cached once, so SetKeybindAndUI can rebuild UIText without stacking
        // keybinds on repeated entries.
        if(OpensWithPower) 
        {
            thisUIText = UIText;
            GameEvents.current.OnSurvivalPowerStart += PowerOpen;
        }
        else 
        {
            // The cost is appended with no separator.
            thisUIText = UIText + CostToBuy;
        }
    }

    // When the player enters trigger, set the interact key for hud display
    public void SetKeybindAndUI()
    {
        // for keyboard
        if (PlayerInput.currentControlScheme == "Keyboard")
        {
            keybind = KeyboardInteractBind;
            UIText = "";
            // With keybind "E" this gives "E " plus the cached text. If the scheme is neither
            // "Keyboard" nor "Gamepad", neither branch runs and UIText keeps its last value.
            UIText = keybind + " " + thisUIText;
        }
        // for gamepad
        else if (PlayerInput.currentControlScheme == "Gamepad")
        {
            keybind = GamepadInteractBind;
            UIText = "";
            UIText = keybind + " " + thisUIText;
        }
    }

    /// <summary>
    /// For each requested ID it scans every room, marks matches unlocked and activates their
    /// spawners.
    /// </summary>
    public void UnlockRooms()
    {
        // Unlock rooms and enable their spawners
        for(int i = 0; i < IdOfRoomsToOpen.Length; i++)
        {
            foreach(Room r in spawnManager.AllRoomsInLevel)
            {
                if (r.ThisRoomID == IdOfRoomsToOpen[i])
                {
                    r.isUnlocked = true;
                    foreach(GameObject g in r.RoomSpawners)
                    {
                        g.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does the same work as UnlockRooms but waits a frame after each room it checks, so 2 IDs and
    /// 5 rooms take 10 frames.
    /// </summary>
    private IEnumerator UnlockDoorSequence()
    {
        // Unlock rooms and enable their spawners
        for(int i = 0; i < IdOfRoomsToOpen.Length; i++)
        {
            foreach(Room r in spawnManager.AllRoomsInLevel)
            {
                if (r.ThisRoomID == IdOfRoomsToOpen[i])
                {
                    r.isUnlocked = true;
                    foreach(GameObject g in r.RoomSpawners)
                    {
                        g.SetActive(true);
                    }
                }

                yield return new WaitForEndOfFrame();
            }
        }

        yield return null;
    }

    public void TryOpenSurvDoor()
    {
        // A power door cannot be bought even with enough money; both failures log the same
        // message.
        if (statsManager.GetCurrency() >= CostToBuy && !OpensWithPower)
        {
            // Passes in the current balance, so the new balance is the balance minus CostToBuy.
            statsManager.DecreaseCurrency(statsManager.GetCurrency(), CostToBuy);
            // Rooms open before the event, so its listeners (LevelManager.UpdateStats) see them.
            UnlockRooms();
            // Rooms are unlocked before this event is raised, so its listeners already see them as
            // unlocked.
            GameEvents.current.OpenSurvDoor();
            uiManager.DisableUI();
            gameObject.SetActive(false);
        }
        else
        {
            Debug.Log("Not Enough Money");
        }
    }

    /// <summary>
    /// Subscribed only when OpensWithPower is set in Start; the flag is checked again here.
    /// </summary>
    public void PowerOpen()
    {
        if (OpensWithPower)
        {
            Debug.Log("OpenPwer");
            uiManager.DisableUI();
            UnlockRooms();
            gameObject.SetActive(false);
        }
    }
}

/*
 * Confirms and performs deletion of one of three save slots. OpenDeleteUI records the slot number
 * and shows the panel, and EraseFile acts on that stored number, so Open must run before Erase.
 */
using UnityEngine;
using TMPro;

public class DeleteFileUI : MonoBehaviour
{
    public GameObject FileUI;
    private int storedNumber;

    // Start is called before the first frame update
    void Start()
    {
        CloseDeleteUI();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenDeleteUI(int number)
    {
        storedNumber = number;
        FileUI.SetActive(true);
    }

    public void CloseDeleteUI()
    {
        FileUI.SetActive(false);
    }

    /// <summary>
    /// Marks only the chosen slot as the current one on SaveGame, then asks JsonStatsManager to
    /// destroy that slot's file. A stored number outside 1–3 erases nothing and just closes the
    /// panel.
    /// </summary>
    public void EraseFile()
    {

        if (storedNumber == 1)
        {
            SaveGame.instance.saveSlot1 = true;
            SaveGame.instance.saveSlot2 = false;
            SaveGame.instance.saveSlot3 = false;
            JsonStatsManager.instance.DestroyFile(JsonStatsManager.instance.saveSlot1);
        }
        if (storedNumber == 2)
        {
            SaveGame.instance.saveSlot2 = true;
            SaveGame.instance.saveSlot3 = false;
            SaveGame.instance.saveSlot1 = false;
            JsonStatsManager.instance.DestroyFile(JsonStatsManager.instance.saveSlot2);
        }
        if (storedNumber == 3)
        {
            SaveGame.instance.saveSlot3 = true;
            SaveGame.instance.saveSlot1 = false;
            SaveGame.instance.saveSlot2 = false;
            JsonStatsManager.instance.DestroyFile(JsonStatsManager.instance.saveSlot3);
        }

        CloseDeleteUI();
    }

}

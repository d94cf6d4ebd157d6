/*
 * Builds the main menu in code from the game's own components: its manager objects, a pause menu
 * with a settings panel and hub button, an EventSystem, and a canvas whose MainMenu is given every
 * panel and button it refers to. Each save slot is a child named Save1 to Save3, holding a Button
 * wired to the matching MainMenu.SelectFile method and four texts that come back through out
 * parameters into MainMenu's fields. Describe reads those texts back by name, so it works only
 * after Build has run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The main menu scene (build index 0) as its scene file holds it, built from the game's own classes.
public static class MenuScene
{
    /// <summary>
    /// Set by Build and read by Describe, so calling Describe before Build throws a
    /// NullReferenceException.
    /// </summary>
    public static MainMenu Menu;

    public static void Build()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        SaveGame save = new GameObject("SaveManager").AddComponent<SaveGame>();
        // 25 entries, one per level, the same length JsonStatsManager uses for a slot's level
        // doors.
        save.levelsDone = new bool[25];
        save.skillsUsed = new bool[64];
        GameObject stats = new GameObject("JsonStatsManager");
        // JsonStatsManager's Awake marks this whole object DontDestroyOnLoad, so the StatsManager
        // added next to it is kept across loads as well.
        stats.AddComponent<JsonStatsManager>();
        stats.AddComponent<StatsManager>();
        new GameObject("SteamAchievements").AddComponent<SteamAchievements>();
        // kept across loads; its materials are the garage's skins in Equip* order
        SkinManager skins = new GameObject("SkinManager").AddComponent<SkinManager>();
        skins.playerSkins = new Material[15];
        for (int i = 0; i < 15; i++) skins.playerSkins[i] = new Material { name = "Skin" + i };

        PauseMenu pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        Child(pause.gameObject, "PausePanel");
        pause.settings = Child(pause.gameObject, "Settings");
        pause.Hub = Child(pause.gameObject, "Hub").AddComponent<Button>();

        EventSystem events = new GameObject("EventSystem").AddComponent<EventSystem>();
        GameObject canvas = new GameObject("Canvas");
        Menu = canvas.AddComponent<MainMenu>();
        Menu.Events = events;
        Menu.MainMenuScreen = Child(canvas, "MainMenuScreen");
        Menu.FirstButton = Child(Menu.MainMenuScreen, "Story");
        // Menu is assigned above, so each SelectFile method group binds to this MainMenu, and the
        // out arguments write the slot's texts straight into its fields.
        Menu.Save1 = Slot(canvas, 1, Menu.SelectFile1, out Menu.SaveSlot1LvlText, out Menu.SaveSlot1SkillPointText, out Menu.Slot1StatsPointText, out Menu.SaveSlot1LvlPrcntCompleteText);
        Menu.Save2 = Slot(canvas, 2, Menu.SelectFile2, out Menu.SaveSlot2LvlText, out Menu.SaveSlot2SkillPointText, out Menu.Slot2StatsPointText, out Menu.SaveSlot2LvlPrcntCompleteText);
        Menu.Save3 = Slot(canvas, 3, Menu.SelectFile3, out Menu.SaveSlot3LvlText, out Menu.SaveSlot3SkillPointText, out Menu.Slot3StatsPointText, out Menu.SaveSlot3LvlPrcntCompleteText);
        Menu.DeleteFile_1 = Child(canvas, "DeleteFile_1");
        Menu.DeleteFile_2 = Child(canvas, "DeleteFile_2");
        Menu.DeleteFile_3 = Child(canvas, "DeleteFile_3");
        Menu.S1Tab = Child(canvas, "S1Tab");
        Menu.InfoTab = Child(canvas, "InfoTab");
        Menu.Controls = Child(canvas, "Controls");
        Menu.Credits = Child(canvas, "Credits");
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static TextMeshProUGUI Text(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<TextMeshProUGUI>();
    }

    // A save slot panel: its button chooses the slot; its four texts show the slot's summary.
    static GameObject Slot(GameObject canvas, int n, UnityEngine.Events.UnityAction select, out TextMeshProUGUI level,
        out TextMeshProUGUI skills, out TextMeshProUGUI stats, out TextMeshProUGUI percent)
    {
        // Describe finds the panel by this name and reads the texts by index, in the order they
        // are added here: level, skill points, stat points, percent.
        GameObject slot = Child(canvas, "Save" + n);
        slot.AddComponent<Button>().onClick.AddListener(select);
        level = Text(slot, "Level");
        skills = Text(slot, "SkillPoints");
        stats = Text(slot, "StatPoints");
        percent = Text(slot, "Percent");
        return slot;
    }

    public static string Describe(int slot)
    {
        // Find searches only the canvas's direct children, so a slot outside 1 to 3 gives null and
        // throws. Texts "4", "2", "1" and "16%" under Save2 give "slot 2: 4, skills 2, stats 1,
        // 16% done".
        return Menu.transform.Find("Save" + slot).GetComponentsInChildren<TextMeshProUGUI>(true)
            is TextMeshProUGUI[] t ? "slot " + slot + ": " + t[0].text + ", skills " + t[1].text + ", stats " + t[2].text + ", " + t[3].text + " done" : "";
    }
}

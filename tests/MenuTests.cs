/*
 * Checks that choosing save slot one from the main menu loads the hub with that slot in use.
 */
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ChoosingSlotOneLoadsTheHub()
    {
        MainMenu menu = StartMenu();
        // A fresh slot shows 0/16, and the hub must be active within five simulated seconds.
        Assert.Equal("0/16", menu.SaveSlot1SkillPointText.text);
        menu.Save1.GetComponent<Button>().onClick.Invoke();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 1, 5f));
        Assert.Equal("HUB", SceneManager.GetActiveScene().name);
        Assert.True(SaveGame.instance.saveSlot1);
        Assert.Same(JsonStatsManager.instance.saveSlot1, JsonStatsManager.instance.returnFile());
        Assert.Empty(Engine.Exceptions);
    }
}

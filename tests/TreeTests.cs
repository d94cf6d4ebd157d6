/*
 * Tests the hub's skill tree and stat tree against a save slot. Garage rebuilds both trees and
 * their buttons inside the hub load, and each button is bound to the tree method it buys. SeedSlot
 * writes ability and stat points through the game's save before the hub is loaded again, so every
 * test starts from known points. Click invokes a button and advances one frame. The tests then
 * check the player's flags and stats, the points left, the button states, refunds on clearing, and
 * that all of it survives a restart.
 */
using System;
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J7 skill tree and J8 stat tree, in the hub's garage canvas, with the points coming from the save slot.
public class TreeTests : GameTest
{
    /// <summary>
    /// These fields are static because Garage is passed to LoadLevel as a method group and fills
    /// them. They are replaced every time the hub loads, so a test must re-read them after each Hub
    /// call.
    /// </summary>
    static SkillTree tree;
    static StatsTree stats;
    /// <summary>
    /// Maps each skill's label to its button. It is cleared at the start of every Garage call so
    /// that stale buttons from an earlier load or test are never clicked.
    /// </summary>
    static readonly Dictionary<string, Button> skill = new Dictionary<string, Button>();

    // The garage canvas as the hub holds it: the skill tree (branch containers of named buttons) beside the stat tree.
    static void Garage()
    {
        skill.Clear();
        GameObject canvas = Scene.Object("GarageCanvas");
        tree = Scene.Make<SkillTree>("SkillTree", "Untagged", canvas.transform);
        tree.background = Scene.Object("background", "Untagged", tree.transform);
        // Each branch lists labels paired with the tree method each button calls. The branch
        // containers are parented under the tree's background object.
        var branches = new (string, (string, Action)[])[] {
            ("Vitality", new (string, Action)[] { ("System Restore", tree.VT1_1), ("Defensive Protocol", tree.VT1_2), ("Shell Shield", tree.VT1_3),
                ("Shielding Strikes", tree.VT2), ("Agility Attacks", tree.VT22) }),
            ("Utility", new (string, Action)[] { ("Overclock", tree.UT1), ("Rapid Fury", tree.UT12) }),
            ("Power", new (string, Action)[] { ("Amplify the Volume", tree.PT1), ("Overheating", tree.PT11), ("Loaded Weapon", tree.PT2) }) };
        foreach (var (name, buttons) in branches)
        {
            Transform branch = Scene.Object(name, "Untagged", tree.background.transform).transform;
            foreach (var (label, buy) in buttons) skill[label] = MakeButton(label, branch, buy);
        }
        Scene.Wire(tree);
        stats = Scene.Make<StatsTree>("StatsTree", "Untagged", canvas.transform);
        // These per-tier increments give the numbers the stat tests check. One health tier raises
        // max health from 150 to 175, and one armour tier raises armour from 0 to 5.
        stats.healthUp = 25; stats.armourUp = 5; stats.movementUp = 1.1f; stats.damageUp = 2; stats.cCritUp = 1; stats.dCritUp = 0.1f;
        stats.healthTree = Track("Health", stats.HealthTier1, stats.HealthTier2);
        stats.armourTree = Track("Armour", stats.ArmorTier1, stats.ArmorTier2);
        stats.movementTree = Track("Movement", stats.MovementTier1);
        stats.rateOfFireTree = Track("ROF", stats.ROFTier1);
        stats.damageTree = Track("Damage", stats.DamageTier1);
        stats.critChanceTree = Track("CritChance", stats.CritChanceTier1);
        stats.critDamageTree = Track("CritDamage", stats.CritDamageTier1);
        // Every tier list gets ten false entries, one for each button that Track creates.
        foreach (var tiers in new[] { stats.healthTiers, stats.armourTiers, stats.movementTiers, stats.rateOfFireTiers, stats.damageTiers, stats.critChanceTier, stats.critDamageTier })
            tiers.AddRange(new bool[10]);
        // The stat tree is wired only after its track and tier lists exist.
        Scene.Wire(stats);
    }

    static Button MakeButton(string name, Transform parent, Action onClick)
    {
        // Each button gets an Image alongside the Button component.
        GameObject go = Scene.Object(name, "Untagged", parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        // A button with no action gets no listener, so clicking it does nothing.
        if (onClick != null) button.onClick.AddListener(() => onClick());
        return button;
    }

    static List<Button> Track(string name, params Action[] tiers)
    {
        var list = new List<Button>();
        Transform track = Scene.Object(name, "Untagged", Scene.Object("Tracks").transform).transform;
        // Every track has ten buttons named name1 to name10. Only the first tiers.Length buttons
        // call a tier method; for example, the Health track binds buttons 1 and 2 and leaves 3 to
        // 10 inert.
        for (int i = 0; i < 10; i++) list.Add(MakeButton(name + (i + 1), track, i < tiers.Length ? tiers[i] : null));
        return list;
    }

    // Points left in the slot by earlier play, saved through the game's own save.
    void SeedSlot(int abilityPoints, int statPoints)
    {
        // The hub level is loaded once so that SaveGame and JsonStatsManager instances exist to
        // receive and write the points.
        Scene.LoadLevel(1);
        SaveGame.instance.abilityPoints = abilityPoints;
        SaveGame.instance.statPoints = statPoints;
        JsonStatsManager.instance.SaveToFile();
        // The restart makes the next Hub call start from the slot just written, not from the live
        // objects.
        Restart();
    }

    Player Hub()
    {
        Player player = Scene.LoadLevel(1, Garage);
        // Any exception raised while loading the hub or wiring the garage fails the test here.
        Assert.Empty(Engine.Exceptions);
        return player;
    }

    /// <summary>
    /// The frame after the click lets the clicked method's effects show up in the UI and on the
    /// player.
    /// </summary>
    static void Click(Button b) { b.onClick.Invoke(); Engine.Frame(); }

    [Fact]
    public void BoughtSkillReachesSkillsAndTheSlot()
    {
        // Three ability points are seeded and two skills are bought, leaving 1.
        SeedSlot(3, 0);
        Skills skills = Hub().GetComponent<Skills>();
        Click(skill["System Restore"]);
        Click(skill["Shielding Strikes"]);
        Assert.True(skills.SyRe && skills.SSt);
        Assert.Equal("Ability Points: 1", tree.abPoints.text);
        // A bought skill's button is expected to stop being interactable.
        Assert.False(skill["System Restore"].interactable);

        Restart();
        skills = Hub().GetComponent<Skills>();
        Assert.True(skills.SyRe && skills.SSt);
        Assert.Equal(1, SaveGame.instance.abilityPoints);
        // After the restart, both purchases and the spent total of 2 are still there.
        Assert.Equal(2, SaveGame.instance.totalSkillPoints);
        Assert.False(skill["Shielding Strikes"].interactable);
    }

    [Fact]
    public void SkillRulesRefuseAndClearingRefunds()
    {
        // Two ability points are seeded. The three refused clicks must spend nothing, and the two
        // accepted ones spend both points.
        SeedSlot(2, 0);
        Skills skills = Hub().GetComponent<Skills>();
        Click(skill["Shielding Strikes"]);   // tier 2 before any tier 1
        Assert.False(skills.SSt);
        Click(skill["Defensive Protocol"]);
        Click(skill["System Restore"]);      // a sibling of the owned tier-1 pick
        Assert.False(skills.SyRe);
        Click(skill["Overclock"]);
        Click(skill["Shielding Strikes"]);   // no point left
        Assert.True(skills.DP && skills.O && !skills.SSt);
        Assert.Equal(0, SaveGame.instance.abilityPoints);

        tree.ClearSkills();
        Engine.Frames(2);                   // the hub reloads from the saved slot
        skills = UnityEngine.Object.FindObjectOfType<Skills>();
        // Clearing the skills is expected to remove both skills, return the 2 spent points, reset
        // the spent total to 0 and make System Restore buyable again.
        Assert.False(skills.DP || skills.O);
        Assert.Equal(2, SaveGame.instance.abilityPoints);
        Assert.Equal(0, SaveGame.instance.totalSkillPoints);
        Assert.True(skill["System Restore"].interactable);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BoughtStatTierRaisesThePlayerIsKeptAndClearingRefunds()
    {
        // Two stat points are seeded; health and armour use both, so the damage click is refused
        // and base damage stays 0.
        SeedSlot(0, 2);
        Player player = Hub();
        Click(stats.healthTree[0]);
        Click(stats.armourTree[0]);
        Click(stats.damageTree[0]);          // no point left
        Engine.Frames(2);
        Assert.Equal(175f, player.maxHealth);
        Assert.Equal(5f, player.armour);
        Assert.Equal(0f, player.baseDamage);
        Assert.Equal(0, SaveGame.instance.statPoints);

        Restart();
        player = Hub();
        Assert.True(player.healthTree[0] && player.armourTree[0]);
        Assert.Equal(175f, player.maxHealth);
        Assert.Equal(5f, player.armour);
        // After the restart the bought health tier's button is disabled and the next tier's button
        // is enabled, but with no points left its purchase is refused.
        Assert.False(stats.healthTree[0].enabled);
        Assert.True(stats.healthTree[1].enabled);
        Click(stats.healthTree[1]);          // still no point
        Assert.False(player.healthTree[1]);

        stats.ClearStats();
        Engine.Frames(2);
        // Clearing the stats is expected to restore max health to 150 and armour to 0 at once, and
        // after a restart the slot holds the 2 points again.
        Assert.Equal(150f, player.maxHealth);
        Assert.Equal(0f, player.armour);
        Restart();
        player = Hub();
        Assert.False(player.healthTree[0] || player.armourTree[0]);
        Assert.Equal(2, SaveGame.instance.statPoints);
        Assert.Equal(150f, player.maxHealth);
    }

    [Fact]
    public void LoadedWeaponRefundsCritDamageTiersIntoTheSlot()
    {
        // Both stat points go to crit damage and crit chance, and both ability points go to
        // Amplify the Volume and then Loaded Weapon.
        SeedSlot(2, 2);
        Player player = Hub();
        Click(stats.critDamageTree[0]);
        Click(stats.critChanceTree[0]);
        Click(skill["Amplify the Volume"]);
        Click(skill["Loaded Weapon"]);
        Assert.True(player.GetComponent<Skills>().LW);
        // Buying Loaded Weapon is expected to clear the crit damage tier and return its point
        // (stat points 1), and base damage is expected to be 2, the damageUp value.
        Assert.False(player.dCritTree[0]);
        Assert.Equal("Stat Points: 1", stats.statsCount.text);
        Assert.Equal(2f, player.baseDamage);

        Restart();
        player = Hub();
        Assert.True(player.GetComponent<Skills>().LW);
        Assert.False(player.dCritTree[0]);
        Assert.Equal(1, SaveGame.instance.statPoints);
        Assert.Equal(2f, player.baseDamage);

        stats.ClearStats();
        // Clearing stats is expected to zero crit chance, crit damage and the damage bonus, and to
        // return the slot to 2 stat points.
        Assert.Equal((0f, 0f, 0f), (player.baseCriticalChance, player.baseCriticalDamage, player.baseDamage));
        Assert.Equal(2, SaveGame.instance.statPoints);
    }

    [Fact]
    public void ClearingSkillsGivesLoadedWeaponsDamageBackAsCritChance()
    {
        SeedSlot(2, 1);
        Player player = Hub();
        Click(stats.critChanceTree[0]);
        Click(skill["Amplify the Volume"]);
        Click(skill["Loaded Weapon"]);
        // With a crit chance tier and Loaded Weapon owned, crit chance is expected to read 0 and
        // base damage 2. After the skills are cleared and the hub reloads, these become crit
        // chance 1 (cCritUp) and damage 0.
        Assert.Equal((0f, 2f), (player.baseCriticalChance, player.baseDamage));
        tree.ClearSkills();
        Engine.Frames(2);                   // the hub reloads from the saved slot
        // The reload replaces the player object, so it is looked up again.
        player = UnityEngine.Object.FindObjectOfType<Player>();
        Assert.Equal((1f, 0f), (player.baseCriticalChance, player.baseDamage));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TreeButtonsShowForSlotOneAndTooltipsFollowPointerAndSelection()
    {
        SkillTreeButtonActivate activate = null;
        ShowSkill show = null;
        EventSystem events = null;
        Engine.Build(() =>
        {
            SaveGame save = Scene.Make<SaveGame>("SaveGame");
            // Only slot 2 is marked as used, and the tree buttons are expected to stay hidden.
            save.saveSlot2 = true;
            activate = Scene.Wire(Scene.Make<SkillTreeButtonActivate>("TreeButtons"));
            events = Scene.Make<EventSystem>("EventSystem");
            show = Scene.Make<ShowSkill>("System Restore");
            // The tooltip must be the skill object's first child and start inactive, because the
            // test reads it through GetChild(0).
            Scene.Object("Tooltip", "Untagged", show.transform).SetActive(false);
            Scene.Wire(show);
        });
        Engine.Frame();
        Assert.False(activate.button.activeSelf || activate.button2.activeSelf);
        GameObject tooltip = show.transform.GetChild(0).gameObject;
        show.OnPointerEnter(new PointerEventData(events));
        Assert.True(tooltip.activeSelf);
        show.OnPointerExit(new PointerEventData(events));
        Assert.False(tooltip.activeSelf);
        // Selecting the skill through the event system shows the tooltip the same way the pointer
        // does, and clearing the selection hides it.
        events.SetSelectedGameObject(show.gameObject);
        Assert.True(tooltip.activeSelf);
        events.SetSelectedGameObject(null);
        Assert.False(tooltip.activeSelf);

        SaveGame.instance.saveSlot1 = true;
        // Once slot 1 is marked, a freshly built activator is expected to show both buttons.
        Engine.Build(() => activate = Scene.Wire(Scene.Make<SkillTreeButtonActivate>("TreeButtons")));
        Engine.Frame();
        Assert.True(activate.button.activeSelf && activate.button2.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }
}

using System;
using System.Linq;
using System.Reflection;
using StandIn;
using TMPro;
using UnityEngine;

// What a level's scene file holds, for tests: objects made with the game's real components, their inspector
// references filled as the scene wires them.
public static class Scene
{
    public static GameObject Object(string name, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static T Make<T>(string name, string tag = "Untagged", Transform parent = null) where T : Component
    {
        return Object(name, tag, parent).AddComponent<T>();
    }

    // Fills every null engine reference (GameObject, UI, renderer, sprite...) of a component with a child object of
    // its own, named after the field; references to the game's own classes and arrays are left for the test.
    public static T Wire<T>(T component) where T : Component
    {
        for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(component) as UnityEngine.Object != null) continue;
                object value = Fill(component, f.Name, f.FieldType);
                if (value != null) f.SetValue(component, value);
            }
        return component;
    }

    static object Fill(Component owner, string name, Type type)
    {
        if (type == typeof(GameObject)) return Object(name, "Untagged", owner.transform);
        if (type.Assembly != typeof(GameObject).Assembly || !typeof(UnityEngine.Object).IsAssignableFrom(type)) return null;
        if (type == typeof(TMP_Text)) type = typeof(TextMeshProUGUI);
        else if (type == typeof(Collider)) type = typeof(BoxCollider);
        if (type.IsAbstract) return null;
        if (type == typeof(Transform)) return Object(name, "Untagged", owner.transform).transform;
        if (typeof(Component).IsAssignableFrom(type)) return Object(name, "Untagged", owner.transform).AddComponent(type);
        var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
        asset.name = name;
        return asset;
    }

    public static readonly string[] ObjectiveRows = { "Enemies Killed", "Keys Collected", "Generators Killed", "Spawners Obliterated",
        "Boomboxes Bopped", "Rooms Cleared", "Bosses Defeated", "Walls Decimated" };

    // The objects every level holds (managers, camera, dialogue, pool), with the player; run inside Engine.Build.
    public static Player Level(bool survival = false)
    {
        Make<GameManager>("GameManager");
        if (survival) Object("SurvivalMode", "SurvivalMode");
        SaveGame save = Make<SaveGame>("SaveManager");
        save.levelsDone = new bool[25];
        save.skillsUsed = new bool[64];
        GameObject data = Object("JsonStatsManager");
        data.AddComponent<JsonStatsManager>();
        data.AddComponent<StatsManager>();
        Make<SteamAchievements>("SteamAchievements");
        PauseMenu pause = Make<PauseMenu>("PauseMenu");
        Object("PausePanel", "Untagged", pause.transform);
        Wire(pause);
        Make<GameEvents>("GameEvents");
        Make<ObjectPooling>("ObjectPooling");
        Make<Camera>("PlayerCamera", "PlayerCamera").gameObject.AddComponent<PlayerCamera>();
        Wire(Make<NewDialogueBehavior>("Dialogue", "Dialogue"));
        Wire(Make<ObjTrackerCollision>("ObjectiveTrackerCollision"));
        GameObject go = Object("Player", "Player");
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>();
        go.AddComponent<MeshRenderer>(); // the ship's model
        Player player = Wire(go.AddComponent<Player>());
        // The prefab's stat trees hold ten nodes each; a story save replaces them at load.
        player.healthTree = Nodes(); player.armourTree = Nodes(); player.movementTree = Nodes(); player.rateOfFireTree = Nodes();
        player.damageTree = Nodes(); player.cCritTree = Nodes(); player.dCritTree = Nodes();
        Wire(go.AddComponent<Skills>());
        Make<RandomDrop>("Drops", "Untagged", go.transform); // the drop table the mobs roll at death
        Wire(Make<TakeDamageVisual>("DamageFlash", "Untagged", go.transform));
        Transform tracker = Object("ObjectiveTracker", "Untagged", Object("Canvas", "Untagged", go.transform).transform).transform;
        foreach (string row in ObjectiveRows)
        {
            Transform r = Object(row, "Untagged", tracker).transform;
            Make<TextMeshProUGUI>("NumberCollected", "Untagged", r);
            Make<TextMeshProUGUI>("TotalNumber", "Untagged", r);
        }
        return player;
    }

    static System.Collections.Generic.List<bool> Nodes() { return Enumerable.Repeat(false, 10).ToList(); }

    // Loads a level scene (by build index) holding what Level() builds plus what the test adds, and runs its first frames.
    public static Player LoadLevel(int buildIndex, Action more = null, bool survival = false)
    {
        Player player = null;
        Engine.RegisterScene(buildIndex, () => { player = Level(survival); more?.Invoke(); });
        Engine.LoadScene(buildIndex);
        Engine.Frames(2);
        return player;
    }
}

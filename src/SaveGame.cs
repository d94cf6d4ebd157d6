/*
 * Keeps game progress and unlock state in one object that persists across scene loads and is
 * reached through the static instance. Awake makes the first copy the singleton and destroys any
 * later copy, so scenes that also contain a SaveGame do not create duplicates. The skin methods
 * treat fifteen boolean flags as one selection: each sets its own flag and clears all the others.
 * Update clears isPlayingDial whenever the scene at build index 0 is active. The achievement
 * methods turn a numeric ID into a zero-padded achievement name and forward it to
 * SteamAchievements, but only while that object is active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class SaveGame : MonoBehaviour {
	public bool[] levelsDone;
	public int world1Count, world2Count, world3Count, world4Count, world5Count;
	public int abilityPoints;
	public int statPoints;
	public int totalSkillPoints,
	totalStatPoints;
	/// <summary>
	/// Each Save skin method below sets its own flag and clears the other fourteen, so after any
	/// one of them runs exactly one of these flags is true.
	/// </summary>
	public bool redSkin,
	blueSkin,
	phantomSkin,
	superSonicOrange,
	poisonPurple,
	electricBlue,
	venom,
	superSonicWhite,
	Passion,
	rainbow,
	destinationZero,
	Space,
	lava,
	ghost,
	gold;
	/// <summary>
	/// The numbered dial flags are only read and written elsewhere; isPlayingDial is the only one
	/// this class changes, in Update.
	/// </summary>
	public bool dial1,
	dial2,
	dial3,
	dial4,
	dial5,
	dial6,
	dial7,
	dial8,
	dial9,
	dial10,
	dial11,
	dial12,
	dial13,
	dial14,
	dial15,
	dial16,
	dial17,
	dial18,
	isPlayingDial;
	public bool saveSlot1, saveSlot2, saveSlot3;
	/// <summary>
	/// Created in Awake and enabled or disabled along with this component; Unity calls Awake before
	/// OnEnable, so the object exists by the first enable.
	/// </summary>
	PlayerInputActions inputActions;
	/// <summary>
	/// Holds the first SaveGame to run Awake; later copies destroy their own GameObject instead of
	/// replacing it.
	/// </summary>
	public static SaveGame instance;
	/// <summary>
	/// SteamAchievements reads up to index 63, so this array needs at least 64 entries.
	/// </summary>
	public bool[] skillsUsed;
	bool Debug_Standard, Debug_Steam;
	/// <summary>
	/// DontDestroyOnLoad is called before the singleton check, so the first instance survives scene
	/// loads; a duplicate is also marked, but Destroy then removes it at the end of the frame.
	/// </summary>
	private void Awake () {
		inputActions = new PlayerInputActions ();
		DontDestroyOnLoad (gameObject);
		//if the singleton hasn't been initialized yet
		if (instance == null) {
			instance = this; //Avoid doing anything else
			return;
		}
		//no need for DestroyImmediate here
		if (instance != this) {
			Destroy (gameObject);
		}
	}
	private void OnEnable () {
		inputActions.Enable ();
	}
	private void OnDisable () {
		inputActions.Disable ();
	}
	// Use this for initialization
	void Start () {}
	// Update is called once per frame
	void Update () {
		// Because this runs every frame, isPlayingDial cannot stay true while the scene at build
		// index 0 is loaded.
		if (SceneManager.GetActiveScene ().buildIndex == 0) {
			isPlayingDial = false;
		}
	}
	/// <summary>
	/// Every skin method writes all fifteen flags, so adding a new skin flag means clearing it in
	/// each of them.
	/// </summary>
	public void SaveRedSkin () {
		blueSkin = false;
		redSkin = true;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveBlueSkin () {
		redSkin = false;
		blueSkin = true;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SavePhantomSkin () {
		redSkin = false;
		blueSkin = false;
		phantomSkin = true;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	/// <summary>
	/// SaveSkin4 through SaveSkin15 select skins in field declaration order, from superSonicOrange
	/// up to gold.
	/// </summary>
	public void SaveSkin4 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = true;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin5 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = true;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin6 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = true;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin7 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = true;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin8 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = true;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin9 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = true;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin10 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = true;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin11 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = true;
		Space = false;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin12 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = true;
		lava = false;
		ghost = false;
		gold = false;
	}
	public void SaveSkin13 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = true;
		ghost = false;
		gold = false;
	}
	public void SaveSkin14 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = true;
		gold = false;
	}
	public void SaveSkin15 () {
		blueSkin = false;
		redSkin = false;
		phantomSkin = false;
		superSonicOrange = false;
		poisonPurple = false;
		electricBlue = false;
		venom = false;
		superSonicWhite = false;
		Passion = false;
		rainbow = false;
		destinationZero = false;
		Space = false;
		lava = false;
		ghost = false;
		gold = true;
	}
	/// <summary>
	/// IDs below 10 get a leading zero, so 7 becomes "Achievement_07" and 12 becomes
	/// "Achievement_12".
	/// </summary>
	public void UnlockSteamAchievement (int ID) {
		// If the SteamAchievements object is inactive, the call does nothing and no unlock is
		// recorded.
		if (SteamAchievements.script.gameObject.activeSelf) {
			SteamAchievements.script.UnlockAchievement ("Achievement_" + (ID < 10 ? "0" : "") + (ID).ToString ());
		}
	}
	/// <summary>
	/// Builds the same zero-padded name as UnlockSteamAchievement and hands it to the lock call
	/// under the same active check.
	/// </summary>
	public void LockSteamAchievement (int ID) {
		if (SteamAchievements.script.gameObject.activeSelf) {
			SteamAchievements.script.LockAchivement ("Achievement_" + (ID < 10 ? "0" : "") + (ID).ToString ());
		}
	}
}

/*
 * Runs the loading screen that sits between a level-choice prompt and the next scene. A caller
 * sets buildIndex and calls StartLevel. StartLevel hides the question panel, shows the loading
 * screen and starts the LoadAsynchronously coroutine. It then fills in a level title, a background
 * sprite and one random tip for that index. The coroutine freezes game time and stops all sound
 * for seven real seconds, then restores both and loads the scene asynchronously. Because the scene
 * index is read from the field when loading begins, buildIndex should not change during that wait.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadLevel : MonoBehaviour
{
    [TextArea] public string ClassNotes = "For a loading screen call the Async method with the desired build index. " +
        "Reference this class and call LoadLevelAsync function when player clicks the button. See the mode selection canvas Survival button OnClick() field.";
    /// <summary>
    /// Hidden from the Inspector, so it has to be set from code before StartLevel runs. It chooses
    /// both the scene that gets loaded and the title and background picked in StartLevel.
    /// </summary>
    [HideInInspector] public int buildIndex;
    public GameObject levelQuestion;

    [Header("Loading Screen Parent Object")]
    public GameObject loadingScreen;
    [Header("Percentage Text")]
    public TextMeshProUGUI progressText;
    [Header("Foreground Image to Fade Out")]
    public Animator foregroundAnimator;
    [Header("Level Name Text Option")]
    public TextMeshProUGUI levelText;
    [Header("Level Image Background")]
    public Image levelBackgroud;
    [Header("Level Image Background")]
    public Sprite[] levelBackgroundImg;
    [Header("Tip Info")]
    public TextMeshProUGUI tipText;
    //import follow player script
    public FollowPlayer scriptname;

    /// <summary>
    /// Hides the question panel at startup. It also replaces any Inspector value of scriptname with
    /// the first FollowPlayer found in loaded scenes, or null if there is none.
    /// </summary>
    void Start()
    {
        //disables level question canvas
        levelQuestion.SetActive(false);
        //implementing following player script
        scriptname = GameObject.FindObjectOfType<FollowPlayer>();
    }
    /// <summary>
    /// The coroutine starts first, and the title, background and tip are set afterwards. This all
    /// happens in one frame because the coroutine runs synchronously up to its first yield, so the
    /// loading screen never shows stale text for long.
    /// </summary>
    public void StartLevel()
    {
        levelQuestion.SetActive(false);
        loadingScreen.SetActive(true);
        StartCoroutine(LoadAsynchronously(buildIndex));
        // Each index below gets its own title and sprite. Any index with no branch here (for
        // example 2 or 11) leaves the title and sprite as they were. The largest sprite index used
        // is 25, so levelBackgroundImg must hold at least 26 sprites or this throws
        // IndexOutOfRangeException.
        if (buildIndex == 1)
        {
            levelText.text = "Sector VIII HUB";
            levelBackgroud.sprite = levelBackgroundImg[25];
        }
        if (buildIndex == 3)
        {
            levelText.text = "Circuit System";
            levelBackgroud.sprite = levelBackgroundImg[2];
        }
        if (buildIndex == 4)
        {
            levelText.text = "Solid State";
            levelBackgroud.sprite = levelBackgroundImg[0];
        }
        if (buildIndex == 5)
        {
            levelText.text = "Operation: Turbulence";
            levelBackgroud.sprite = levelBackgroundImg[4];
        }
        if (buildIndex == 6)
        {
            levelText.text = "Bit Cache";
            levelBackgroud.sprite = levelBackgroundImg[16];
        }
        if (buildIndex == 7)
        {
            levelText.text = "BladeWay";
            levelBackgroud.sprite = levelBackgroundImg[5];
        }
        if (buildIndex == 8)
        {
            levelText.text = "Assembly Circuit";
            levelBackgroud.sprite = levelBackgroundImg[3];
        }
        if (buildIndex == 9)
        {
            levelText.text = "Toxic Drive";
            levelBackgroud.sprite = levelBackgroundImg[1];
        }
        // Indices 10 and 26 set only the title. The background keeps whatever sprite it had
        // before.
        if (buildIndex == 10)
        {
            levelText.text = "Systolis (Survival)";
        }
        if (buildIndex == 12)
        {
            levelText.text = "Split Stream";
            levelBackgroud.sprite = levelBackgroundImg[6];
        }
        if (buildIndex == 13)
        {
            levelText.text = "Generator Room";
            levelBackgroud.sprite = levelBackgroundImg[7];
        }
        if (buildIndex == 14)
        {
            levelText.text = "Operation: Trojan";
            levelBackgroud.sprite = levelBackgroundImg[9];
        }
        if (buildIndex == 15)
        {
            levelText.text = "Breakout!";
            levelBackgroud.sprite = levelBackgroundImg[10];
        }
        if (buildIndex == 16)
        {
            levelText.text = "Data Packet";
            levelBackgroud.sprite = levelBackgroundImg[11];
        }
        if (buildIndex == 17)
        {
            levelText.text = "Compression Layer";
            levelBackgroud.sprite = levelBackgroundImg[12];
        }
        if (buildIndex == 18)
        {
            levelText.text = "Synapse Loop";
            levelBackgroud.sprite = levelBackgroundImg[13];
        }
        if (buildIndex == 19)
        {
            levelText.text = "Operation: Blue Screen";
            levelBackgroud.sprite = levelBackgroundImg[14];
        }
        if (buildIndex == 20)
        {
            levelText.text = "Node Network";
            levelBackgroud.sprite = levelBackgroundImg[17];
        }
        if (buildIndex == 21)
        {
            levelText.text = "Gauntlet Chamber";
            levelBackgroud.sprite = levelBackgroundImg[20];
        }
        if (buildIndex == 22)
        {
            levelText.text = "Ruby Terminal";
            levelBackgroud.sprite = levelBackgroundImg[21];
        }
        if (buildIndex == 23)
        {
            levelText.text = "Graphical Link";
            levelBackgroud.sprite = levelBackgroundImg[22];
        }
        if (buildIndex == 24)
        {
            levelText.text = "Fire Wire";
            levelBackgroud.sprite = levelBackgroundImg[23];
        }
        if (buildIndex == 25)
        {
            levelText.text = "Operation: Totally Overpowered Machine";
            levelBackgroud.sprite = levelBackgroundImg[24];
        }
        if (buildIndex == 26)
        {
            levelText.text = "Systolis (Survival)";
        }
        if (buildIndex == 27)
        {
            levelText.text = "Connector Bridge";
            levelBackgroud.sprite = levelBackgroundImg[8];
        }
        if (buildIndex == 28)
        {
            levelText.text = "Operation: Quarantine";
            levelBackgroud.sprite = levelBackgroundImg[19];
        }
        if (buildIndex == 29)
        {
            levelText.text = "Protocol Arena";
            levelBackgroud.sprite = levelBackgroundImg[18];
        }
        if (buildIndex == 30)
        {
            levelText.text = "Android Factory";
            levelBackgroud.sprite = levelBackgroundImg[15];
        }
        // The int overload of Random.Range excludes its maximum, so this yields 1 through 16. Each
        // of those values has a branch below, so every call sets exactly one tip.
        var randomNumber = Random.Range(1, 17);
        if (randomNumber == 1)
        {
            tipText.text = "Tier 3 Speed Nodes fire two streams of bullets rather than one.";
        }
        if (randomNumber == 2)
        {
            tipText.text = "Spawners have between 200 and 820 health. This health increases the closer you get to defeating T.O.M.";
        }
        if (randomNumber == 3)
        {
            tipText.text = "T.O.M's name stands for Totally Overpowered Machine.";
        }
        if (randomNumber == 4)
        {
            tipText.text = "Level 3 was originally called Trouble with the Trojan's. It was changed to fit the style of the other levels.";
        }
        if (randomNumber == 5)
        {
            tipText.text = "Damon has heterochromia, or two different eye colors. The idea behind it comes from the game developer MELNOTIX who also has this condition.";
        }
        if (randomNumber == 6)
        {
            tipText.text = "Enhanced Doom is a more powerful version of Doom Blades, but it costs health per second. Make sure not to keep it active for too long.";
        }
        if (randomNumber == 7)
        {
            tipText.text = "Pete the Garage Guy's favorite snack is a Pickle and Mayo Double Cheeseburger.";
        }
        if (randomNumber == 8)
        {
            tipText.text = "Key Runners roam the map, kill them to earn a key.";
        }
        if (randomNumber == 9)
        {
            tipText.text = "Remember Skill Points are permanent. Make decisions wisely. - T.O.M.";
        }
        if (randomNumber == 10)
        {
            tipText.text = "The BoomBox attempts to knock players off the map if possible.";
        }
        if (randomNumber == 11)
        {
            tipText.text = "Do you see a red wall? Shoot at it to break it. Discover them to find secret areas and advance forward.";
        }
        if (randomNumber == 12)
        {
            tipText.text = "Skills have cool synergistic properties. Try out different combinations to find them all!";
        }
        if (randomNumber == 13)
        {
            tipText.text = "Level 4, 4 members, All 4 of who? Who's that voice. So many different things about that number.";
        }
        if (randomNumber == 14)
        {
            tipText.text = "Splitting cubes explode into 4 shell nodes.";
        }
        if (randomNumber == 15)
        {
            tipText.text = "Holding the Fire button allows you not to have to spam click to victory. But don't worry if that's your style we don't judge.";
        }
        if (randomNumber == 16)
        {
            tipText.text = "Scrapped Level Names: Floppy Cache, Trojan Station and Condensed Junction";
        }
    }
    /// <summary>
    /// Declines the prompt. It only hides the question panel, and no load or UI change happens.
    /// </summary>
    public void DontStartLevel()
    {
        levelQuestion.SetActive(false);
    }
    /// <summary>
    /// The parameter sceneIndex is never read. The scene comes from the buildIndex field at the moment the
    /// load starts.
    /// </summary>
    IEnumerator LoadAsynchronously(int sceneIndex)
    {
        loadingScreen.SetActive(true);
        AkSoundEngine.PostEvent("Stop_All", this.gameObject);
        // Sets the global time scale to zero, which pauses physics, scaled-time animation and
        // anything else driven by Time.deltaTime while the loading screen is up.
        Time.timeScale = 0f;
        // Real-time waiting is required here. With timeScale at 0, a scaled WaitForSeconds would
        // never finish and the load would never start.
        yield return new WaitForSecondsRealtime(7);
        AkSoundEngine.PostEvent("Play_All", this.gameObject);
        // Time scale and audio are restored before the load call, so the new scene starts unpaused
        // with sound playing.
        Time.timeScale = 1f;
        // The scene is taken from the field and not from sceneIndex. A change to buildIndex during
        // the seven-second wait therefore changes which scene loads.
        AsyncOperation operation = SceneManager.LoadSceneAsync(buildIndex);
        // Yields one frame at a time until Unity reports the load finished. This object is
        // normally destroyed by the scene switch unless it is kept across loads.
        while (!operation.isDone)
        {
            yield return null;
        }
        StopCoroutine(LoadAsynchronously(buildIndex));
    }
}

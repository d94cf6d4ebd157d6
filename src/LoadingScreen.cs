/*
 * Shows a loading screen, fills in a level title, sometimes a background sprite, and a random tip,
 * then loads the chosen scene asynchronously while a slider and percentage text follow its
 * progress. LoadLevelASync is the entry point, for example from a UI button's OnClick. It starts
 * the LoadAsynchronously coroutine before filling in the labels. The coroutine runs up to its
 * first wait at once, and the labels are set in that same call, so they are ready before the first
 * wait ends. The scene load itself starts only after an animation-based wait and a fixed
 * three-second pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class LoadingScreen : MonoBehaviour
{
    [TextArea]
    public string ClassNotes = "For a loading screen call the Async method with the desired build index. Reference this class and call LoadLevelAsync function when player clicks the button. See the mode selection canvas Survival button OnClick() field.";

    [Header("Loading Screen Parent Object")]
    public GameObject loadingScreen;
    [Header("Loading Bar Slider")]
    public Slider LoadingBar;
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

    public FollowPlayer scriptname;

    // Start is called before the first frame update
    public void Start()
    {
        levelBackgroud.GetComponent<Image>();
        scriptname = FindObjectOfType<FollowPlayer>();
    }

    /// <summary>
    /// Indices without a case (for example 11 or 28) leave levelText as it was. Only 3, 4 and 9
    /// change the background sprite, so every other index keeps whatever sprite was shown before.
    /// </summary>
    public void LoadLevelASync(int sceneIndex)
    {
        Debug.Log(sceneIndex);

        StartCoroutine(LoadAsynchronously(sceneIndex));

        switch(sceneIndex)
        {
            case 3:
                levelText.text = "Circuit System";
                levelBackgroud.sprite = levelBackgroundImg[2];
                break;
            case 4:
                levelText.text = "Solid State";
                levelBackgroud.sprite = levelBackgroundImg[0];
                break;
            case 5:
                levelText.text = "Operation: Turbulence";
                break;
            case 6:
                levelText.text = "Bit Cache";
                break;
            case 7:
                levelText.text = "BladeWay";
                break;
            case 8:
                levelText.text = "Assembly Circuit";
                break;
            case 9:
                levelText.text = "Toxic Drive";
                levelBackgroud.sprite = levelBackgroundImg[1];
                break;
            case 10:
                levelText.text = "Systolis (Survival)";
                break;
            case 12:
                levelText.text = "Split Stream";
                break;
            case 13:
                levelText.text = "Generator Room";
                break;
            case 14:
                levelText.text = "Operation: Trojan";
                break;
            case 15:
                levelText.text = "Breakout!";
                break;
            case 16:
                levelText.text = "Data Packet";
                break;
            case 17:
                levelText.text = "Compression Layer";
                break;
            case 18:
                levelText.text = "Synapse Loop";
                break;
            case 19:
                levelText.text = "Operation: Blue Screen";
                break;
            case 20:
                levelText.text = "Node Network";
                break;
            case 21:
                levelText.text = "Operation: Quarantine";
                break;
            case 22:
                levelText.text = "Gauntlet Chamber";
                break;
            case 23:
                levelText.text = "Ruby Terminal";
                break;
            case 24:
                levelText.text = "Graphical Link";
                break;
            case 25:
                levelText.text = "Fire Wire";
                break;
            case 26:
                levelText.text = "Operation: Totally Overpowered Machine";
                break;
            case 27:
                levelText.text = "Systolis (Survival)";
                break;
            case 29:
                levelText.text = "Protocol Arena";
                break;
            case 30:
                levelText.text = "Android Factory";
                break;
        }

        // load level tip
        int randomTip = Random.Range(1, 16);

        // Random.Range with int arguments excludes the upper bound, so randomTip is 1 to 15
        // inclusive. Each of the 15 cases matches one value, so a tip is always set and each has a
        // 1 in 15 chance.
        switch(randomTip)
        {
            case 1:
                tipText.text = "Tier 3 Speed Nodes fire two streams of bullets rather than one.";
            break;
            case 2:
                tipText.text = "Leech Nodes attempt to steal Damon's ship health. Kill them quickly!";
            break;
            case 3:
                tipText.text = "T.O.M's name stands for Totally Overpowered Machine.";
            break;
            case 4:
                tipText.text = "Spawners across all levels have 250 health.";
            break;
            case 5:
                tipText.text = "Damon has heterochromia, or two different eye colors. The idea behind it comes from the game developer Riley who also has this condition.";
            break;
            case 6:
                tipText.text = "Enhanced Doom is a more powerful version of Doom Blades, but it costs health per second. Make sure not to keep it active for too long.";
            break;
            case 7:
                tipText.text = "Pete the Garage Guy's favorite snack is Pickle and Mayo Double Cheeseburger.";
            break;
            case 8:
                tipText.text = "Key Runners roam the map, kill them to earn a key.";
            break;
            case 9:
                tipText.text = "Are you stuck in a level? You can always exit to the HUB and go to the garage to change your skill points.";
            break;
            case 10:
                tipText.text = "The BoomBox attempts to knock players off the map if possible.";
            break;
            case 11:
                tipText.text = "Do you see a red wall? Shoot at it to break it. Discover them to find secret areas and advance forward.";
            break;
            case 12:
                tipText.text = "Power-Ups are a one time usage ability that reward Damon for good investigation skills.";
            break;
            case 13:
                tipText.text = "Node Health, Generator Health, and Spawner Health increases each time you complete a level.";
            break;
            case 14:
                tipText.text = "Scrapped Level Names: Floppy Cache, Trojan Station and Condensed Junction";
            break;
            case 15:
                tipText.text = "The first level created was Operation: Trojan, the second? Operation: Turbulence.";
            break;
        }
    }

    public IEnumerator LoadAsynchronously (int sceneIndex)
    {
        loadingScreen.SetActive(true);

        Debug.Log("wait" + foregroundAnimator.GetCurrentAnimatorStateInfo(0).length);
        // Waits 80% of the length of the animator's current state on layer 0 before switching it
        // to idle, so a 1.25 s state gives a 1 s wait.
        yield return new WaitForSeconds(foregroundAnimator.GetCurrentAnimatorStateInfo(0).length * 0.8f);

        foregroundAnimator.SetBool("_IdleAnim", true);
        yield return new WaitForEndOfFrame();

        // fake loading time
        yield return new WaitForSeconds(3);
        // The scene load starts only after the animation wait, one end-of-frame and the
        // three-second pause, so the screen stays up for at least three seconds.
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        // wait until done
        while (!operation.isDone)
        {
            // lerps to 90% - true percent val
            float progress = Mathf.Clamp01(operation.progress/.9f);
            // Unity reports load progress only up to 0.9 before activation, so dividing by 0.9
            // rescales it to 0 to 1: 0.45 gives 0.5 and 0.9 gives 1. Clamp01 keeps the value
            // within 0 to 1.
            LoadingBar.value = progress;
            // The "0%" format multiplies by 100, so 0.5 is shown as "50%".
            progressText.text = progress.ToString("0%");

            // Polls once per frame until the operation reports done.
            yield return new WaitForEndOfFrame();
            
        }

        StopCoroutine(LoadAsynchronously(sceneIndex));
    }
}

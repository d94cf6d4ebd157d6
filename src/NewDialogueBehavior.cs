/*
 * Drives a dialogue box from a trigger volume. When an object tagged Player enters, OnTriggerEnter
 * raises the two box animators and starts Type, which picks one scripted conversation by
 * DialogueChar and steps through its lines with timed waits, sound events and speaker portraits.
 * Update runs alongside every frame and shows short lines of its own: when the ObjTrackerCollision
 * objective count drops, when the player's health runs out in one scene, and when upgrade points
 * are unspent in another. Type, Update, HUBText and the two closing coroutines all write the same
 * text fields, portraits and IsUp bools, so whichever writes last decides what is on screen. Most
 * scripted conversations end by clearing SaveGame.instance.isPlayingDial and calling
 * JsonStatsManager.instance.SaveToFile. EndDialogue stops every coroutine on this component and
 * resets the display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.InputSystem;

/// <summary>
/// The code calls every animator, text field and portrait that a reachable branch uses directly, so
/// each must be assigned in the inspector for the DialogueChar values and scenes this instance will
/// meet. Start must have found the player before the trigger fires, because Type's first
/// synchronous steps already write playerScript.lockControls.
/// </summary>
public class NewDialogueBehavior : MonoBehaviour
{
    /// <summary>
    /// Chooses the conversation Type plays. 0 closes at once, 1 to 35 pick a scripted exchange
    /// (there is no branch for 29), 100 plays the opening sequence and 101 the closing one. Several
    /// branches overwrite it with a follow-up value, such as 1 to 2 or 10 to 11, so a later run of
    /// Type plays the next step. The run that changes the value still plays only its own lines and
    /// then ends with yield break.
    /// </summary>
    public int DialogueChar;
    public float typingSpeed;
    public string namecatalog;
    public string dialoguecatalog;
    /// <summary>
    /// Start assigns this from the scene object named ObjectiveTrackerCollision in every scene
    /// except build index 0. Update reads TotalObjectiveCount from it every frame. The objective
    /// branches dereference it directly, so that object must exist in every scene where those
    /// branches run.
    /// </summary>
    public ObjTrackerCollision ObjectTrack;
    /// <summary>
    /// The objective count read in Start, raised by Update when a row is turned on. Update compares
    /// the live count with this number to spot an objective completed.
    /// </summary>
    public int ObjNum;
    /// <summary>
    /// DialogueBox and ActiveBox are always set as a pair with the same IsUp value: true shows the
    /// box and false hides it. Keep them paired when adding branches so the two animators never
    /// disagree about whether dialogue is on screen.
    /// </summary>
    public Animator DialogueBox;
    public Animator ActiveBox;
    /// <summary>
    /// Img1 to Img6 are driven only by Type's first tutorial branch through their Size bool. Each
    /// is switched on and then off after a short wait before the next one starts, so only one is
    /// enlarged at a time.
    /// </summary>
    public Animator Img1;
    public Animator Img2;
    public Animator Img3;
    public Animator Img4;
    public Animator Img5;
    public Animator Img6;
    /// <summary>
    /// Receives its Tutorial bool for 2.5 seconds during the first tutorial branch of Type. Nothing
    /// else in this component touches it.
    /// </summary>
    public Animator WVDS;
    /// <summary>
    /// names holds the speaker label and dialogue holds the line text. Every routine here
    /// overwrites both directly, and EndObjDialogueText and EndDialogue reset them to empty
    /// strings.
    /// </summary>
    public TextMeshProUGUI names;
    public TextMeshProUGUI dialogue;
    /// <summary>
    /// Speaker portraits, toggled with SetActive. Each branch switches on the portrait for the
    /// current speaker and switches off the previous one. imgTom is not among the portraits that
    /// EndObjDialogueText and HUBText hide, but EndDialogue hides it.
    /// </summary>
    public GameObject imgSyncopia;
    public GameObject imgPete;
    public GameObject imgDamon;
    public GameObject imgTom;
    public GameObject imgLogan;
    
    bool narr;
    bool sync;
    bool damon;
    bool pete;
    bool tom;
    /// <summary>
    /// Update reads currentHealth and DialogueRandom from it, and Type and EndDialogue write its
    /// lockControls flag. Start fills it from the object tagged Player, and OnTriggerEnter looks it
    /// up again.
    /// </summary>
    public Player playerScript;
    public GameObject player;
    public SaveGame SaveScript;

    /// <summary>
    /// Finds the player before anything else so Type's lockControls writes have a target. The
    /// tracker lookup is skipped only in build index 0.
    /// </summary>
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Needs an object tagged Player in the scene. Without one, player is null and this
        // GetComponent call throws, leaving ObjectTrack unset as well.
        playerScript = player.GetComponent<Player>();

        // In build index 0, ObjectTrack keeps whatever the inspector gave it. Update's first check
        // allows null, and its later objective checks never run in that scene.
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            // GameObject.Find matches by name and returns only active objects, so the tracker
            // object must be active when the scene loads.
            GameObject trackerObject = GameObject.Find("ObjectiveTrackerCollision");
            ObjectTrack = trackerObject.GetComponent<ObjTrackerCollision>();
            // Starting ObjNum at the tracker's current count, not at zero, means the objectives
            // present at load do not register as a change on Update's first frame.
            ObjNum = ObjectTrack.TotalObjectiveCount;
        }
    }
    
    /// <summary>
    /// Only colliders on an object tagged Player start the conversation; any other collider
    /// entering the trigger is ignored.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The boxes go up before Type starts because Type's first pass may lower them again at
            // once, as with DialogueChar 0 or an unmatched value. In the opposite order, those
            // cases would end with the boxes left raised.
            DialogueBox.SetBool("IsUp", true);
            ActiveBox.SetBool("IsUp", true);
            // StartCoroutine runs Type up to its first yield before returning, so Type's opening
            // writes, including lockControls, use the playerScript found in Start. The lookup on
            // the next two lines only refreshes the reference afterwards.
            StartCoroutine(Type());

            player = GameObject.FindGameObjectWithTag("Player");
            playerScript = player.GetComponent<Player>();
            // Removing the BoxCollider stops this trigger from firing again, so this path starts
            // Type on a given object only once. DialogueChar changes made by Type therefore take
            // effect only if Type is started again some other way.
            Destroy(this.gameObject.GetComponent<BoxCollider>());
        }
    }

    /// <summary>
    /// One-shot latches for Update: isPlayingObj guards the all-objectives-done line, isPlayingObj2
    /// the progress line (shared by the build index 20 case and the random pool), and isPlayingHub
    /// the start of HUBText. Nothing here sets them back to false, so each message plays at most
    /// once per instance of this component.
    /// </summary>
    private bool isPlayingObj;
    private bool isPlayingObj2;
    private bool isPlayingHub;

    /// <summary>
    /// Runs three independent checks every frame: objective changes, a defeat line in build index
    /// 14, and an upgrade-point prompt in build index 1. The build index 14 check is a separate if
    /// after the objective checks, so that scene can show both objective lines and defeat lines.
    /// </summary>
    private void Update()
    {
        // ObjNum only follows the count upward. Any rise is absorbed here, so the inequality tests
        // below can hold only after the count has fallen below its highest value so far. Example:
        // with ObjNum 3, a count of 4 raises ObjNum to 4 and plays nothing; a later count of 3
        // gives 3 != 4, and a line plays.
        if (ObjectTrack != null && ObjectTrack.TotalObjectiveCount > ObjNum)
        {
            ObjNum = ObjectTrack.TotalObjectiveCount;
        }
        // Build index 20 gets one fixed line instead of the random pools. No EndObjDialogueText is
        // started for it, so the box and imgLogan stay up until another routine here hides them.
        if (SceneManager.GetActiveScene().buildIndex == 20)
        {
            // ObjNum is not lowered after a message, so this test stays true on later frames. The
            // isPlayingObj2 latch is what stops the line and its sound event from firing again
            // every frame.
            if (ObjNum != ObjectTrack.TotalObjectiveCount && ObjectTrack.TotalObjectiveCount >= 1 && !isPlayingObj2)
            {
                isPlayingObj2 = true;
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "The portal is up and running, get back here… quickly!";
                AkSoundEngine.PostEvent("Level18_Logan4", gameObject);
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex != 0 && SceneManager.GetActiveScene().buildIndex != 1 && SceneManager.GetActiveScene().buildIndex != 9)
        {
            // Reached in every scene except build indices 0, 1, 9 and 20. A drop in the count is
            // split two ways: a count of 1 or more (objectives still left) picks from the progress
            // pool, and a count of 0 picks from the completion pool.
            if (ObjNum != ObjectTrack.TotalObjectiveCount)
            {

                if (ObjectTrack.TotalObjectiveCount >= 1 && !isPlayingObj2)
                {
                    isPlayingObj2 = true;
                    DialogueBox.SetBool("IsUp", true);
                    ActiveBox.SetBool("IsUp", true);
                    // The int overload of Random.Range excludes the upper bound, so this gives 1
                    // to 8, one value per branch below. Adding a line means raising the 9 and
                    // adding its branch together.
                    int DialogueSelect = Random.Range(1, 9);
                    if (DialogueSelect == 1)
                    {
                        // Progress pool mapping: values 1 and 2 show imgSyncopia, 3 to 5 imgPete
                        // and 6 to 8 imgLogan. EndObjDialogueText hides every one of these again.
                        // Each branch posts its own sound event on this object.
                        imgSyncopia.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_01", gameObject);
                        names.text = "Syncopia";
                        dialogue.text = "Objective Complete! Great work.";
                    } //Syncopia 01
                    if (DialogueSelect == 2)
                    {
                        imgSyncopia.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_03", gameObject);
                        names.text = "Syncopia";
                        dialogue.text = "Objective Complete.";
                    } //Syncopia 03
                    if (DialogueSelect == 3)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_04", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Keep it up! The virus is getting weaker.";
                    } //Pete 04
                    if (DialogueSelect == 4)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_05", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Objective Complete. Keep it up Damon.";

                    } //Pete 05
                    if (DialogueSelect == 5)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_06", gameObject);
                        names.text = "Pete";
                        dialogue.text = "T.O.M's Brigade is weakening. Don't give up yet.";
                    } //Pete 06
                    if (DialogueSelect == 6)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_18", gameObject);
                        names.text = "Logan";
                        dialogue.text = "Objective Complete! Keep it up, Recruit.";
                    } //Logan 18
                    if (DialogueSelect == 7)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_19", gameObject);
                        names.text = "Logan";
                        dialogue.text = "You're almost there! Forza, Damon!";
                    } //Logan 19
                    if (DialogueSelect == 8)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_20", gameObject);
                        names.text = "Logan";
                        dialogue.text = "I think I just witnessed some next level shooting. Keep at it!";
                    } //Logan 20
                    // Started by name, so it can also be stopped by that name. After 4.5 seconds
                    // it empties the text, hides the portrait and lowers the boxes raised above.
                    StartCoroutine("EndObjDialogueText");
                }
                // This test comes after the progress test in the same frame, but no single count
                // matches both. A drop straight to 0 plays only this line and leaves the progress
                // latch unset.
                if (ObjectTrack.TotalObjectiveCount == 0 && !isPlayingObj)
                {
                    isPlayingObj = true;
                    DialogueBox.SetBool("IsUp", true);
                    ActiveBox.SetBool("IsUp", true);
                    // Integer range 1 to 12, one value for each of the twelve branches below. The
                    // event names do not follow the selector order (12 posts ObjComplete_14), so
                    // keep each branch's event and text together when editing.
                    int DialogueSelect = Random.Range(1, 13);
                    // Completion pool mapping: 1 and 2 show imgSyncopia, 3 to 8 imgPete and 9 to
                    // 12 imgLogan. All of these are hidden again by EndObjDialogueText.
                    if (DialogueSelect == 1)
                    {
                        imgSyncopia.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_00", gameObject);
                        names.text = "Syncopia";
                        dialogue.text = "Good work cadet! The virus has been eliminated.";
                    } //Syncopia 00
                    if (DialogueSelect == 2)
                    {
                        imgSyncopia.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_02", gameObject);
                        names.text = "Syncopia";
                        dialogue.text = "Good work cadet, Objective Complete.";
                    } //Syncopia 02
                    if (DialogueSelect == 3)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_08", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Make your way back to the Hub, I got components at the ready.";
                    } //Pete 08
                    if (DialogueSelect == 4)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_09", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Virus Terminated!";
                    } //Pete 09
                    if (DialogueSelect == 5)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_10", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Way to go! Objective Complete.";
                    } //Pete 10
                    if (DialogueSelect == 6)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_11", gameObject);
                        names.text = "Pete";
                        dialogue.text = "That's all of 'em. Get on back to the HUB.";
                    } //Pete 11
                    if (DialogueSelect == 7)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_12", gameObject);
                        names.text = "Pete";
                        dialogue.text = "You got pretty banged up out there. Luckily I can repair the XV9 back at the HUB.";
                    } //Pete 12
                    if (DialogueSelect == 8)
                    {
                        imgPete.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_13", gameObject);
                        names.text = "Pete";
                        dialogue.text = "Find that portal, we'll rendezvous back at the HUB.";
                    } //Pete 13
                    if (DialogueSelect == 9)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_15", gameObject);
                        names.text = "Logan";
                        dialogue.text = "Hey that's all of 'em! Get on out of there.";
                    } //Logan 15
                    if (DialogueSelect == 10)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_16", gameObject);
                        names.text = "Logan";
                        dialogue.text = "This virus is toasted! See you back at the HUB!";
                    } //Logan 16
                    if (DialogueSelect == 11)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_17", gameObject);
                        names.text = "Logan";
                        dialogue.text = "This area is cleared out. Brilliant work Damon.";
                    } //Logan 17
                    if (DialogueSelect == 12)
                    {
                        imgLogan.SetActive(true);
                        AkSoundEngine.PostEvent("ObjComplete_14", gameObject);
                        names.text = "Logan";
                        dialogue.text = "Nice shooting! Pete has a part ready for you back at the garage.";
                    } //Logan 14
                    // The same timed close as the progress case. If Type is in the middle of a
                    // conversation, this also clears Type's text and portraits after 4.5 seconds,
                    // because both use the same fields.
                    StartCoroutine("EndObjDialogueText");
                }
            }
        }
        // Checked every frame with no latch. While currentHealth is 0 or below, the line picked by
        // playerScript.DialogueRandom is rewritten each frame. Values outside 1 to 5 show nothing.
        // No sound is posted here, and nothing in this check lowers the box.
        if (SceneManager.GetActiveScene().buildIndex == 14)
        {
            if (playerScript.currentHealth <= 0 && playerScript.DialogueRandom == 1)
            {
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                names.text = "R.A.M";
                dialogue.text = "L.O.L.";
            }
            if (playerScript.currentHealth <= 0 && playerScript.DialogueRandom == 2)
            {
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                names.text = "R.A.M";
                dialogue.text = "L.M.A.O.";
            }
            if (playerScript.currentHealth <= 0 && playerScript.DialogueRandom == 3)
            {
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                names.text = "R.A.M";
                dialogue.text = "L.O.S.E.R.";
            }
            if (playerScript.currentHealth <= 0 && playerScript.DialogueRandom == 4)
            {
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                names.text = "R.A.M.";
                dialogue.text = "W.E.A.K.";
            }
            if (playerScript.currentHealth <= 0 && playerScript.DialogueRandom == 5)
            {
                DialogueBox.SetBool("IsUp", true);
                ActiveBox.SetBool("IsUp", true);
                names.text = "R.A.M";
                dialogue.text = "Y.O.U.L.O.S.E";
            }
        }
        // In build index 1, any unspent stat or ability point starts HUBText once.
        // SaveGame.instance is read every frame in this scene, so it must exist there.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (SaveGame.instance.statPoints > 0 || SaveGame.instance.abilityPoints > 0)
            {
                if (!isPlayingHub)
                {
                    // The latch is set right after the start, so later frames with points still
                    // unspent do not start a second copy while HUBText waits its first half
                    // second.
                    StartCoroutine("HUBText");
                    isPlayingHub = true;
                }
            }
        }
    }

    /// <summary>
    /// Plays the conversation chosen by DialogueChar. Each line shows a speaker, posts a sound
    /// event and waits a fixed time with WaitForSeconds. That wait follows Time.timeScale, so
    /// pausing the game at scale 0 also holds the conversation. Most branches end by hiding
    /// portraits, lowering both boxes, clearing SaveGame.instance.isPlayingDial and calling
    /// SaveToFile.
    /// </summary>
    IEnumerator Type()
    {
        // One pass handles one value. Only 101 exits through the while test to the closing scene.
        // Entering with 101 runs the body once, matches no branch, and falls through to that
        // scene. A value with no branch and not 101 leaves like 0.
        do
        {
            // 0 leaves at once and lowers the box OnTriggerEnter raised.
            if (DialogueChar == 0)
            {
                // This exit, like the fallback for unmatched values further down, leaves
                // SaveGame.instance.isPlayingDial and the save file untouched and changes no text
                // or portrait.
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                yield break;
            }
            if (DialogueChar == 1)
            {
                // Controls stay locked for the whole tutorial sequence, about 64.3 seconds of
                // waits: 13 + 13 + 9 + 6 for the first four lines, 9.8 for the highlight pulses,
                // and 13.5 for the last line and the WVDS cue.
                playerScript.lockControls = true;
                // Set before the first yield. If the coroutine is stopped part way, for example by
                // EndDialogue, the next run of Type still plays branch 2 instead of repeating this
                // one.
                DialogueChar = 2;
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Hey Cadet! Welcome to the Origin Training Course. I am Logan the training specialist for Sector VIII. I am here to teach you how to fly the XV9 so you can defend our beloved Sector!";
                AkSoundEngine.PostEvent("TutorialLine_00", gameObject);
                // Each wait holds the current line for that many seconds of scaled time before the
                // next sound event and text replace it. Changing a line's length means changing
                // its wait as well.
                yield return new WaitForSeconds(13.0f);
                AkSoundEngine.PostEvent("TutorialLine_01", gameObject);
                dialogue.text = "That ship your driving is the XV9 and it comes equipped with a state of the art interface. On the bottom left you'll notice your health bar, once that depletes to zero your ship will be destroyed.";
                yield return new WaitForSeconds(13.0f);
                AkSoundEngine.PostEvent("TutorialLine_02", gameObject);
                dialogue.text = "Beneath your health is your shield meter, shielding acts as temporary health, but won't take into account any armor you have built. ";
                yield return new WaitForSeconds(9.0f);
                AkSoundEngine.PostEvent("TutorialLine_03", gameObject);
                dialogue.text = "Speaking of armor, on the bottom right you'll notice the stat panel. This panel shows your current damage, critical strike chance, critical strike damage, armor, movement speed and last but not least rate of fire.";
                yield return new WaitForSeconds(6.0f);
                // Highlights Img1 to Img6 one after another. Each Size flag stays on for 0.95 or
                // 1.5 seconds and is switched off as the next goes on. Img5 and Img6 are each
                // followed by an extra 1.5-second gap.
                Img1.SetBool("Size", true);
                yield return new WaitForSeconds(.95f);
                Img1.SetBool("Size", false);
                Img2.SetBool("Size", true);
                yield return new WaitForSeconds(1.5f);
                Img2.SetBool("Size", false);
                Img3.SetBool("Size", true);
                yield return new WaitForSeconds(1.5f);
                Img3.SetBool("Size", false);
                Img4.SetBool("Size", true);
                yield return new WaitForSeconds(.95f);
                Img4.SetBool("Size", false);
                Img5.SetBool("Size", true);
                yield return new WaitForSeconds(.95f);
                Img5.SetBool("Size", false);
                yield return new WaitForSeconds(1.5f);
                Img6.SetBool("Size", true);
                yield return new WaitForSeconds(.95f);
                Img6.SetBool("Size", false);
                yield return new WaitForSeconds(1.5f);
                AkSoundEngine.PostEvent("TutorialLine_04", gameObject);
                dialogue.text = "At the bottom of your interface, you'll notice your active abilities. This ability here is Wave Dash, and it propels your ship in the direction you are currently moving. Try using Wave Dash in order to enter the green area up ahead!";
                yield return new WaitForSeconds(5.50f);
                // WVDS gets its Tutorial flag 5.5 seconds into this line and keeps it for 2.5
                // seconds; the box then stays up another 5.5 seconds.
                WVDS.SetBool("Tutorial", true);
                yield return new WaitForSeconds(2.50f);
                WVDS.SetBool("Tutorial", false);
                yield return new WaitForSeconds(5.50f);                
                // Closing order: boxes and portrait first, then isPlayingDial and SaveToFile, and
                // controls last. The player stays locked until the save call has returned.
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgLogan.SetActive(false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                playerScript.lockControls = false;
                //Back to Idle
                yield break;
            }
            if (DialogueChar == 2)
            {
                // Controls are locked for the first line only. They are released when the second
                // line starts, before its 7-second wait, so the player can move while that line is
                // still on screen.
                playerScript.lockControls = true;
                DialogueChar = 3;
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "See that? That is a spawner. Shoot at it, to take it out!";
                AkSoundEngine.PostEvent("TutorialLine_06", gameObject);
                yield return new WaitForSeconds(4.0f);
                dialogue.text = "Yellow spawners can be destroyed, Red are indestructible and the purple ones spawn a set number of nodes.";
                AkSoundEngine.PostEvent("TutorialLine_08", gameObject);
                playerScript.lockControls = false;
                yield return new WaitForSeconds(7.0f);
                //Back to Idle
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgLogan.SetActive(false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                yield break;
            }
            // This branch never touches lockControls, so the player keeps control throughout. It
            // advances DialogueChar to 4 and plays one 9-second line.
            if (DialogueChar == 3)
            {
                imgLogan.SetActive(true);
                DialogueChar = 4;
                names.text = "Logan";
                dialogue.text = "Hey Recruit! This here is the hazard room, navigate your way around the fans, firewalls and of course, poison gas.";
                AkSoundEngine.PostEvent("TutorialLine_10", gameObject);
                yield return new WaitForSeconds(9.0f);
                //Back to Idle             
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgLogan.SetActive(false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                yield break;
            }
            // Unlike the three branches before it, this one leaves DialogueChar at 4, so a later
            // run of Type repeats the same two lines. Controls are locked for 24 seconds (15 + 9).
            if (DialogueChar == 4)
            {
                playerScript.lockControls = true;
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Oh No! It looks like some viruses have infected the end part of the training course. Using the interface you'll notice the objective tracker. Once you have completed the objective, find the end portal and make your way back to the Sector VIII HUB. Good Luck Cadet!";
                AkSoundEngine.PostEvent("TutorialLine_11", gameObject);
                yield return new WaitForSeconds(15.0f);
                dialogue.text = "Your ship has been equipped with ‘Triple Threat’. This skill deals bonus damage every 3rd attack. Use it to help you navigate to the end of this level.";
                AkSoundEngine.PostEvent("TutorialLine_12", gameObject);
                yield return new WaitForSeconds(9.0f);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgLogan.SetActive(false);
                playerScript.lockControls = false;
                //Back to Idle
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                yield break;
            }
            // Sets DialogueChar to 101 at the start, but the branch ends with yield break, so the
            // closing sequence after the loop is not reached in this run. Controls stay locked for
            // 89.5 seconds of waits (21 + 13.5 + 23.5 + 10.5 + 5 + 16) while imgPete and imgDamon
            // take turns.
            if (DialogueChar == 5)
            {
                playerScript.lockControls = true;
                DialogueChar = 101;
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "I'm Pete, I run the garage for Sector VIII. In the garage, you can unlock new upgrades for your ship along with some nice custom paint colors. Unfortunately, I can't build individual parts for you with the virus still infecting our Sector. As you take out the virus more upgrades and paint colors will become available for me to make.";
                AkSoundEngine.PostEvent("HUBLine_00", gameObject);
                yield return new WaitForSeconds(21.0f);
                AkSoundEngine.PostEvent("HUBLine_02", gameObject);
                dialogue.text = "Let me explain the upgrades a little bit to give you an introduction. First, there's the stat tree, the stat tree upgrades the basics. Each time you put in an upgrade point, you'll get the same bonus to the XV9's ship.";
                yield return new WaitForSeconds(13.5f);
                dialogue.text = "Second, there's the skill tree, this allows you to pick the way you want to eliminate T.O.M's virus. I suggest doing some reading before making any decisions. To get bigger and better upgrades keep placing points into the same tree to gain access to them. Once I install an upgrade I cannot uninstall it, and definitely not with the virus still being around.";
                yield return new WaitForSeconds(23.5f);
                dialogue.text = "Third, I can only install a maximum of 16 skill upgrades and 30 stat upgrades. This may help with your decision making early on.";
                yield return new WaitForSeconds(10.5f);
                imgPete.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                AkSoundEngine.PostEvent("HUBLine_01", gameObject);
                dialogue.text = "I'll take none of everything. My aim is simply too good.";
                yield return new WaitForSeconds(5f);
                imgDamon.SetActive(false);
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "T.O.M’s virus is strong. You may be confident now, but later on trust me, these upgrades will become mandatory. I’m detecting activity on my radar at the drives. Eliminate the enemy and get back in one piece. You hear me?";
                AkSoundEngine.PostEvent("HUBLine_03", gameObject);
                yield return new WaitForSeconds(16);
                imgPete.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                // dial5 is set only here and only after the last line. Stopping the branch early
                // leaves it false, while DialogueChar has already become 101.
                SaveGame.instance.dial5 = true;
                playerScript.lockControls = false;
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Advances DialogueChar to 7 before the first wait. At the end it sets lockControls to
            // false although it never set it true, so the player leaves this branch unlocked
            // whatever the state was on entry.
            if (DialogueChar == 6)
            {
                imgLogan.SetActive(true);
                DialogueChar = 7;
                names.text = "Logan";
                dialogue.text = "Careful Damon, up-ahead is a splitting node, a carrier ship of Shell Nodes. After it is destroyed 4 shell nodes will chase after you.";
                AkSoundEngine.PostEvent("Level2_Logan", gameObject);
                yield return new WaitForSeconds(10f);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgLogan.SetActive(false);
                playerScript.lockControls = false;
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Leaves DialogueChar at 7, so a later run repeats this single 4.25-second line. Like
            // branch 6, it ends with lockControls set to false.
            if (DialogueChar == 7)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "Fire at the red walls! A few rounds from your blaster should do the trick.";
                AkSoundEngine.PostEvent("Level2_Syncopia", gameObject);
                yield return new WaitForSeconds(4.25f);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                imgSyncopia.SetActive(false);
                playerScript.lockControls = false;
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // A four-line exchange alternating imgSyncopia and imgDamon with waits of 8, 3, 4 and
            // 6 seconds (21 in all). Controls are not touched, and DialogueChar stays 8.
            if (DialogueChar == 8)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "See those pink carrier ships? They hold a key that allows you to get through the locked gates. Shoot at them and collect the key they drop.";
                AkSoundEngine.PostEvent("Level3_Syncopia1", gameObject);
                yield return new WaitForSeconds(8);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "10-4.";
                AkSoundEngine.PostEvent("Level3_Damon1", gameObject);
                yield return new WaitForSeconds(3);
                imgDamon.SetActive(false);
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "Oh? So you're a space cop now?";
                AkSoundEngine.PostEvent("Level3_Syncopia2", gameObject);
                yield return new WaitForSeconds(4);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "AHEM, Better than space cop.";
                AkSoundEngine.PostEvent("Level3_Damon2", gameObject);
                yield return new WaitForSeconds(6);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The first line shows its speaker label with no portrait active, as does the line
            // labelled ??? later on. DialogueChar is not changed. The waits total 47 seconds (6 +
            // 8 + 13 + 8 + 8 + 4).
            if (DialogueChar == 9)
            {
                names.text = "Computer";
                dialogue.text = "Error in message replay. Try again?";
                AkSoundEngine.PostEvent("Level4_Computer", gameObject);
                yield return new WaitForSeconds(6f);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Hmmm. I don't see no button. I'll leave it unread for now.";
                AkSoundEngine.PostEvent("Level4_Damon1", gameObject);
                yield return new WaitForSeconds(8f);
                imgDamon.SetActive(false);
                imgSyncopia.SetActive(true);
                names.text = "Message Playback";
                dialogue.text = "TOM it's Syncopia, another Cadet has quit the training academy. It appears Athena's plan failed in trying to get new recruits to try our course. I'll try something new. Hope all is well dear friend.";
                AkSoundEngine.PostEvent("Level4_Syncopia1", gameObject);
                yield return new WaitForSeconds(13);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Ok that was a bit freaky. Probably just a glitch.";
                AkSoundEngine.PostEvent("Level4_Damon2", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                names.text = "???";
                dialogue.text = "Syncopia, Do not fret, People will join our society soon. Chin up girl.";
                AkSoundEngine.PostEvent("Level4_Viktor", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Whose voice is that?";
                AkSoundEngine.PostEvent("Level4_Damon3", gameObject);
                yield return new WaitForSeconds(4);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Advances DialogueChar to 11 at once, so a later run plays branch 11. The waits total
            // 57 seconds (10 + 24 + 6 + 10 + 7), and the final steps hide all three portraits used
            // here.
            if (DialogueChar == 10)
            {
                imgSyncopia.SetActive(true);
                DialogueChar = 11;
                names.text = "Syncopia";
                dialogue.text = "Oooooo cadet, this one looks fun, like a carnival ride. But uhhhhh, don't go on it, or you'll die.";
                AkSoundEngine.PostEvent("Level5_Syncopia1", gameObject);
                yield return new WaitForSeconds(10);
                imgSyncopia.SetActive(false);
                imgTom.SetActive(true);
                names.text = "TOM";
                dialogue.text = "DAMON! Welcome! It's nice to see you have finally arrived. A bit slower than anticipated I must admit. You know you could turn around right now and everything will be okay! SECTOR VIII will be mine! Syncopia will no longer have power in the Origin Sectors. Victory Awaits!";
                AkSoundEngine.PostEvent("Level5_TOM1", gameObject);
                yield return new WaitForSeconds(24);
                imgTom.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Sounds like a great idea, but I'm not sure how I exactly go back.";
                AkSoundEngine.PostEvent("Level5_Damon1", gameObject);
                yield return new WaitForSeconds(6);
                imgDamon.SetActive(false);
                imgTom.SetActive(true);
                names.text = "TOM";
                dialogue.text = "ENOUGHHHH You will have to face my first creation. THE CORRUPTED COOLING FAN!!! CCF for short.";
                AkSoundEngine.PostEvent("Level5_TOM2", gameObject);
                yield return new WaitForSeconds(10);
                imgTom.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Wow, he really does give everything horrible nicknames.";
                AkSoundEngine.PostEvent("Level5_Damon2", gameObject);
                yield return new WaitForSeconds(7);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(false);
                imgTom.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The end of the 10 to 11 chain: DialogueChar stays 11, so running Type again repeats
            // these two lines (8 + 16 seconds).
            if (DialogueChar == 11)
            {
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Wow, not only do his creations have bad nicknames, they are horribly designed too.";
                AkSoundEngine.PostEvent("Level5_Damon3", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "Drats! You beat my corrupted cooling fan. The easiest of the machines I have created. You won’t stand a match against my DEDITATED I MEAN DEDICATED RAM. AHJAHJAHAHHAHAHSJDH!   .";
                AkSoundEngine.PostEvent("Level5_TOM3", gameObject);
                yield return new WaitForSeconds(16);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(false);
                imgTom.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Advances DialogueChar to 13, then alternates imgDamon and imgLogan over seven lines
            // whose waits add up to 30.25 seconds (4 + 4.25 + 5.5 + 3.5 + 5.5 + 4.5 + 3).
            if (DialogueChar == 12)
            {
                imgDamon.SetActive(true);
                DialogueChar = 13;
                names.text = "Damon";
                dialogue.text = "So what were those messages I heard about earlier?";
                AkSoundEngine.PostEvent("Level6_Damon1", gameObject);
                yield return new WaitForSeconds(4);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Uhhhhh you should focus on the objective Damon.";
                AkSoundEngine.PostEvent("Level6_Logan1", gameObject);
                yield return new WaitForSeconds(4.25f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Messages. Logan? My biggest fan.";
                AkSoundEngine.PostEvent("Level6_Damon2", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Damon, You have 2 keys remaining. Focus.";
                AkSoundEngine.PostEvent("Level6_Logan2", gameObject);
                yield return new WaitForSeconds(3.5f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Hey, I can talk and shoot. I am great at multitasking.";
                AkSoundEngine.PostEvent("Level6_Damon3", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "I don't want to hear it Damon. Please focus on saving us.";
                AkSoundEngine.PostEvent("Level6_Logan3", gameObject);
                yield return new WaitForSeconds(4.5f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "10-4.";
                AkSoundEngine.PostEvent("Level6_Damon4", gameObject);
                yield return new WaitForSeconds(3);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The last step of the 12 to 13 chain, so DialogueChar is left at 13. Four lines take
            // 21.5 seconds in all (6 + 9 + 4 + 2.5).
            if (DialogueChar == 13)
            {
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "So I finished another one of your training courses. So what about those messages?";
                AkSoundEngine.PostEvent("Level6_Damon5", gameObject);
                yield return new WaitForSeconds(6);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Listen, there must have been a glitch in your system. I noticed that T.O.M planted a device on your ship to cut our communications. I fixed it now so there's no need to worry.";
                AkSoundEngine.PostEvent("Level6_Logan4", gameObject);
                yield return new WaitForSeconds(9);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "So when do these missions get difficult?";
                AkSoundEngine.PostEvent("Level6_Damon6", gameObject);
                yield return new WaitForSeconds(4);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Sigh.";
                AkSoundEngine.PostEvent("Level6_Logan5", gameObject);
                yield return new WaitForSeconds(2.5f);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Advances DialogueChar to 15 before the single 8-second line, so the follow-up in
            // branch 15 is what a later run plays.
            if (DialogueChar == 14)
            {
                imgLogan.SetActive(true);
                DialogueChar = 15;
                names.text = "Logan";
                dialogue.text = "These generators are powering T.O.M's virus Brigade. Destroy these so we can reboot our systems.";
                AkSoundEngine.PostEvent("Level7_Logan1", gameObject);
                yield return new WaitForSeconds(8);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                // Assigned again after the wait, so DialogueChar is 15 on exit even if something
                // reassigned the public field while this branch was waiting.
                DialogueChar = 15;
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Opens with the same sound event as Update's progress pick 1 (ObjComplete_01), with
            // slightly different text. Three 8-second lines take 24 seconds, and DialogueChar is
            // left at 15.
            if (DialogueChar == 15)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "Objective Complete, Great Work";
                AkSoundEngine.PostEvent("ObjComplete_01", gameObject);
                yield return new WaitForSeconds(8);
                imgSyncopia.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Yeah! We're one step closer to defeating T.O.M!";
                AkSoundEngine.PostEvent("Level7_Logan2", gameObject);
                yield return new WaitForSeconds(8);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Did someone put something in her breakfast oil, that or someone reprogrammed her personality settings. A nice touch if I might add. Finally some proper recognition.";
                AkSoundEngine.PostEvent("Level7_Damon1", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Advances DialogueChar to 17. The first line carries the Computer label with no
            // portrait, and imgDamon appears only for the second. The branch takes 16 seconds.
            if (DialogueChar == 16)
            {
                names.text = "Computer";
                DialogueChar = 17;
                dialogue.text = "Warning! Temperature rising to abnormal levels. Evacuation required.";
                AkSoundEngine.PostEvent("Level8_Computer1", gameObject);
                yield return new WaitForSeconds(8f);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Is it cause I entered the room? My blaster seems to be overheating.";
                AkSoundEngine.PostEvent("Level8_Damon1", gameObject);
                yield return new WaitForSeconds(8f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The end of the 16 to 17 chain: one 8-second line, and DialogueChar stays 17.
            if (DialogueChar == 17)
            {
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Huh. It seems that my enemies cannot pass through electric barriers, I can use this to my advantage.";
                AkSoundEngine.PostEvent("Level8_Damon2", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Four alternating lines, each held for 8 seconds, 32 in all. DialogueChar stays 18
            // and controls are not touched.
            if (DialogueChar == 18)
            {
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Woah! Is that a Launcher? I better shoot at those flying rockets before they hit the 'X'V'9'.";
                AkSoundEngine.PostEvent("Level9_Damon1", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Hey! I helped build that. It wasn’t the best job I’ve done on a ship but it works nicely. I always wanted to build ships for our Sector, back when it had more patrolling ships. I’m just a trainer now though. I wonder if Syncopia will ever let me do more than you know… training.";
                AkSoundEngine.PostEvent("Level9_Logan1", gameObject);
                yield return new WaitForSeconds(8);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Uhhh. Gotta go back to shooting. There’s a ton of T.O.M’s little minions here.";
                AkSoundEngine.PostEvent("Level9_Damon2", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Gotcha! Good Luck!";
                AkSoundEngine.PostEvent("Level9_Logan2", gameObject);
                yield return new WaitForSeconds(8);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Seven lines take 26.6 seconds (7.85 + 2 + 2 + 2 + 4.25 + 3.5 + 5). The two lines
            // labelled Random Access Memory are shown with imgLogan hidden and no other portrait
            // active.
            if (DialogueChar == 19)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Damon! Be careful. We don't know what this thing does. It could have super speed or a big turret or even...";
                AkSoundEngine.PostEvent("Level10_Logan1", gameObject);
                yield return new WaitForSeconds(7.85f);
                AkSoundEngine.PostEvent("Level10_Logan1S,", gameObject);
                imgLogan.SetActive(false);

                names.text = "Random Access Memory";
                dialogue.text = "I RAM!";
                AkSoundEngine.PostEvent("Level10_RAM1", gameObject);
                yield return new WaitForSeconds(2f);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Excuse me, what?";
                AkSoundEngine.PostEvent("Level10_Logan2", gameObject);
                yield return new WaitForSeconds(2f);
                imgLogan.SetActive(false);
                names.text = "Random Access Memory";
                dialogue.text = "RAM!";
                AkSoundEngine.PostEvent("Level10_RAM2", gameObject);
                yield return new WaitForSeconds(2f);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Damon. I got news! It rams! HAHA!";
                AkSoundEngine.PostEvent("Level10_Logan3", gameObject);
                yield return new WaitForSeconds(4.25f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Thank you captain obvious.";
                AkSoundEngine.PostEvent("Level10_Damon1", gameObject);
                yield return new WaitForSeconds(3.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "YOU CALLED ME CAPTAIN. I AM HONORED TO BE YOUR…";
                AkSoundEngine.PostEvent("Level10_Logan4", gameObject);
                yield return new WaitForSeconds(5f);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Two lines take 33.5 seconds (26 + 7.5), first with imgTom and then with imgDamon.
            if (DialogueChar == 20)
            {
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "Damon, when will you learn my tricks just never stop. You’re surrounded, caught red handed deep within the data chambers. I hope you ready for a fight. My virus has upgraded and the nodes are only getting stronger by the minute. You’ll need every bit of luck to escape my devious plan of your removal from the Origin Systems. ";
                AkSoundEngine.PostEvent("Level11_TOM1", gameObject);
                yield return new WaitForSeconds(26f);
                imgTom.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Strange, I usually call doing things well skill. I think you need some hope that your trap works.\t";
                AkSoundEngine.PostEvent("Level11_Damon1", gameObject);
                yield return new WaitForSeconds(7.5f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // imgTom is switched off before the second line, so that line plays with no portrait.
            // The branch takes 21 seconds (10 + 11).
            if (DialogueChar == 21)
            {
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "DAMON I HAVE A SURPRISE, THE LAUNCHER, IT COMES WITH A PRESENT, A SPINNING MISSILE JUST FOR YOU.";
                AkSoundEngine.PostEvent("Level12_TOM1", gameObject);
                yield return new WaitForSeconds(10f);
                imgTom.SetActive(false);
                dialogue.text = "FOR THE SMALL PRICE OF JUST 9.99, I CAN CREATE THOUSANDS OF LITTLE MISSILES THAT WREAK HAVOC ACROSS THE MAIL ROOM. SEE YOU NEVER DAMON!";
                AkSoundEngine.PostEvent("Level12_TOM2", gameObject);
                yield return new WaitForSeconds(11f);
                imgTom.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Eight lines alternate imgLogan and imgDamon over 62.1 seconds (22.25 + 5.3 + 9.75 +
            // 3.5 + 4.8 + 5.5 + 7 + 4).
            if (DialogueChar == 22)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "This place freaks me out. I try to stay away from here. This is the commanding bay for where all of our ships used to be stored. It was abandoned before I even joined the Sector VIII squadron. Place used to be covered in a think coat of dust and leftover acidic prime. Do we even have that anymore, we used to export it to Sector V before they exploded.";
                AkSoundEngine.PostEvent("Level13_Logan1", gameObject);
                yield return new WaitForSeconds(22.25f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Exploded? Was it a big explosion? I like explosions.";
                AkSoundEngine.PostEvent("Level13_Damon1", gameObject);
                yield return new WaitForSeconds(5.3f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Huge. You could feel the explosion here, but you couldn’t see it. Scary stuff man. Good thing I wasn’t there that day.";
                AkSoundEngine.PostEvent("Level13_Logan2", gameObject);
                yield return new WaitForSeconds(9.75f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "What would have brought you to Sector V?";
                AkSoundEngine.PostEvent("Level13_Damon2", gameObject);
                yield return new WaitForSeconds(3.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "I used to transport parsels between the Sectors. Fun stuff!";
                AkSoundEngine.PostEvent("Level13_Logan3", gameObject);
                yield return new WaitForSeconds(4.8f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Oh, you probably visited my hometown in your travels, Solana?";
                AkSoundEngine.PostEvent("Level13_Damon3", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Not yet! It’s on my list for places to visit. Go defeat this Brigade, I got destinations to see after this.";
                AkSoundEngine.PostEvent("Level13_Logan4", gameObject);
                yield return new WaitForSeconds(7f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "I’m on it.";
                AkSoundEngine.PostEvent("Level13_Damon4", gameObject);
                yield return new WaitForSeconds(4f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                // SaveGame.instance.dial3 is set only here, after the last line and before
                // SaveToFile, so stopping the branch early leaves it false.
                SaveGame.instance.dial3 = true;                
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Two lines take 11.75 seconds. Both portraits are switched off before the boxes drop.
            if (DialogueChar == 23)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Something feels off. Do you feel it too Damon?";
                AkSoundEngine.PostEvent("Level14_Logan1", gameObject);
                yield return new WaitForSeconds(6.25f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Uhhh no? It feels the same to me.";
                AkSoundEngine.PostEvent("Level14_Damon1", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Four short lines alternate imgSyncopia and imgDamon, taking 17.4 seconds (2.5 + 7.6
            // + 2.8 + 4.5).
            if (DialogueChar == 24)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "Just keep on running.";
                AkSoundEngine.PostEvent("Level15_Syncopia1", gameObject);
                yield return new WaitForSeconds(2.5f);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Great advice. I thought I’d turn around and run right into it, creating a spark so big, the galaxy would explode.";
                AkSoundEngine.PostEvent("Level15_Damon1", gameObject);
                yield return new WaitForSeconds(7.6f);
                imgDamon.SetActive(false);
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "At least that would have a pretty outcome.";
                AkSoundEngine.PostEvent("Level15_Syncopia2", gameObject);
                yield return new WaitForSeconds(2.8f);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Good thing you don’t know what a pretty outcome is.";
                AkSoundEngine.PostEvent("Level15_Damon2", gameObject);
                yield return new WaitForSeconds(4.5f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The Computer line comes after imgLogan is hidden, with no portrait on. Three lines
            // take 17.25 seconds (6.25 + 5.5 + 5.5).
            if (DialogueChar == 25)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "DAMON! THIS VIRUS IS GETTING STRONG. ITS COMING FROM EVERY DIRECTION. DO WHAT YOU CAN TO GET BACK IN ONE PIECE.";
                AkSoundEngine.PostEvent("Level17_Logan1", gameObject);
                yield return new WaitForSeconds(6.25f);
                imgLogan.SetActive(false);
                names.text = "Computer";
                dialogue.text = "ATTENTION SECTOR VIII, BACKUP IS NEEDED AT THE CIRCUIT BOARDS. Oh wait. You are the backup.";
                AkSoundEngine.PostEvent("Level17_Computer1", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "You’re talking to Damon the best pilot in the Origin Sector. This is easy stuff kiddo.";
                AkSoundEngine.PostEvent("Level17_Damon1", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Branches 26, 27 and 28 each play one 8-second line with imgLogan and close the same
            // way. None of them changes DialogueChar, so only the value on entry picks which one
            // plays.
            if (DialogueChar == 26)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "I am trying to restore power to the portal. Hang in there! It should be up soon.";
                AkSoundEngine.PostEvent("Level18_Logan1", gameObject);
                yield return new WaitForSeconds(8f);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            if (DialogueChar == 27)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Almost ready! I promise.";
                AkSoundEngine.PostEvent("Level18_Logan2", gameObject);
                yield return new WaitForSeconds(8f);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            if (DialogueChar == 28)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "Keep fending off the virus, I’m ⅔ of the way done. ";
                AkSoundEngine.PostEvent("Level18_Logan3", gameObject);
                yield return new WaitForSeconds(8f);
                imgLogan.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // There is no branch for 29, so a DialogueChar of 29 passes every test down to the
            // fallback and only lowers the boxes. Branch 30 itself plays three lines over 30
            // seconds (8 + 7 + 15).
            if (DialogueChar == 30)
            {
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "YOU MADE IT TO PROTOCOL ARENA. THE ARENA THAT NO ONE HAS EVER PASSED THROUGH, WITH YOUR NAME TO BE SOON ADDED TO MY LIST OF 2 OTHER PEOPLE. HAVE FUN MON AMI!";
                AkSoundEngine.PostEvent("Level19_TOM1", gameObject);
                yield return new WaitForSeconds(8);
                imgTom.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "List? You needed a piece of paper to remember 2 names?";
                AkSoundEngine.PostEvent("Level19_Damon1", gameObject);
                yield return new WaitForSeconds(7);
                imgDamon.SetActive(false);
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "WHEN THEIR NAME FILLS UP 4 LINES ON DOTTED PAPER AND HAS SEVERAL CONSECUTIVE VOWELS YOU MUST UNDERSTAND THE IMPORTANCE OF WRITING DOWN THE NAME ALONG WITH 8 OR SO USELESS TITLES BEFORE AND AFTER THE NAME. AT LEAST I’LL REMEMBER DEFEATING YOU, AND IT WILL USE SO MUCH LESS POWER AND INK!";
                AkSoundEngine.PostEvent("Level19_TOM2", gameObject);
                yield return new WaitForSeconds(15);
                imgTom.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Two 8-second lines, alternating imgSyncopia and imgDamon, and DialogueChar stays 31.
            if (DialogueChar == 31)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "“Hey cadet its weakness is (static) so if you hit (static) it’ll (static) and then you can (static).” ";
                AkSoundEngine.PostEvent("Level20_Syncopia1", gameObject);
                yield return new WaitForSeconds(8);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Got it! If I just hit its (funny noise) then it will (funny noise) and then I can (funny noise). Piece of Cake Syncopia. Great advice. Thank you.";
                AkSoundEngine.PostEvent("Level20_Damon1", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }

            // The same pattern as branch 31: two 8-second lines and then the usual closing steps,
            // with DialogueChar left at 32.
            if (DialogueChar == 32)
            {
                imgSyncopia.SetActive(true);
                names.text = "Syncopia";
                dialogue.text = "Systems are down. System Failure. Attempting Reboot.";
                AkSoundEngine.PostEvent("Level21_Syncopia1", gameObject);
                yield return new WaitForSeconds(8);
                imgSyncopia.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "uhhhh? What.";
                AkSoundEngine.PostEvent("Level21_Damon1", gameObject);
                yield return new WaitForSeconds(8);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Two lines take 11.75 seconds (6.25 + 5.5), first with imgLogan and then with
            // imgDamon.
            if (DialogueChar == 33)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "It looks like our communication is still up. The energy being created at the firewall is so strong it’s sucking the energy right from your light source. Visibility is going to be low. You got this though.";
                AkSoundEngine.PostEvent("Level24_Logan1", gameObject);
                yield return new WaitForSeconds(6.25f);
                imgLogan.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "*Static*. Oh the line’s dead on my end.";
                AkSoundEngine.PostEvent("Level24_Damon1", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // The first line holds the longest single wait in Type, 32 seconds. The three lines
            // take 47 seconds (32 + 7 + 8).
            if (DialogueChar == 34)
            {
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "So DAMON you finally defeated everything I had to throw at you. Sometimes fighting yourself is so much more powerful and so much easier than relying a little itty bitty robots that are useless in taking over this small portion of the Origin System. Now you have two options, fight till your ‘borrowed ship’ explodes into a bajillion little pieces. Or get out of my way and hand over the rights to SECTOR VIII.";
                AkSoundEngine.PostEvent("Level25_TOM1", gameObject);
                yield return new WaitForSeconds(32f);
                imgTom.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "Ahh yes, let me just move out of the way, after wasting my time. Sure thing! And who calls themselves overpowered anyway?";
                AkSoundEngine.PostEvent("Level25_Damon1", gameObject);
                yield return new WaitForSeconds(7f);
                imgDamon.SetActive(false);
                imgTom.SetActive(true);
                names.text = "T.O.M";
                dialogue.text = "ENOUGHHH I'll make you into junk mail like my pulsating nodes in the node network.";
                AkSoundEngine.PostEvent("Level25_TOM2", gameObject);
                yield return new WaitForSeconds(8f);
                imgTom.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                //Back to Idle
                yield break;
            }
            // Four lines take 29.25 seconds. After imgLogan is hidden, the second line plays with
            // no portrait, and imgPete then imgDamon appear for the last two. The text is close to
            // the closing sequence after the loop, but the sound events differ (LevelP_ here,
            // LevelPost_ there), and this branch sets no dial flag.
            if (DialogueChar == 35)
            {
                imgLogan.SetActive(true);
                names.text = "Logan";
                dialogue.text = "YOU DID IT YOU ELIMINATED T.O.M YOU SAVED THE ORIGIN SECTORS AND WE CAN FINALLY GET BACK TO our normal lives again. ";
                AkSoundEngine.PostEvent("LevelP_Logan", gameObject);
                yield return new WaitForSeconds(6.25f);
                imgLogan.SetActive(false);
                names.text = "Syncopia";
                dialogue.text = "I knew you could save the Origin Sectors Cadet! Great Work! Ok maybe I doubted your skills a little, but you did it, Your cocky snarky attitude saved us. Well more importantly me!";
                AkSoundEngine.PostEvent("LevelP_Syncopia", gameObject);
                yield return new WaitForSeconds(8.5f);
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "Well well. A hero is always welcome to Sector VIII. Come back any time you hear? I always got some cool upgrades in the Garage. Enjoy your journey back to Solana. ";
                AkSoundEngine.PostEvent("LevelP_Pete", gameObject);
                yield return new WaitForSeconds(9f);
                imgPete.SetActive(false);
                imgDamon.SetActive(true);
                names.text = "Damon";
                dialogue.text = "I told you guys it would be a piece of cake.";
                AkSoundEngine.PostEvent("LevelP_Damon", gameObject);
                yield return new WaitForSeconds(5.5f);
                imgDamon.SetActive(false);
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                SaveGame.instance.isPlayingDial = false;
                JsonStatsManager.instance.SaveToFile();
                yield break;
            }
            // Entry value for the opening sequence, gated by SaveGame.instance.dial1. While dial1
            // is false it plays the sequence; once dial1 is true, entering with 100 only lowers
            // the boxes.
            if (DialogueChar == 100)
            {
                if (SaveGame.instance.dial1 == false)
                {
                    imgTom.SetActive(true);
                    // Controls stay locked through eight lines with 102 seconds of waits (29.5 +
                    // 22 + 11 + 6 + 5.5 + 8 + 5 + 15).
                    playerScript.lockControls = true;
                    // DialogueChar is set to 5 here and again at the end, so if the sequence is
                    // stopped part way, a later run still plays branch 5.
                    DialogueChar = 5;
                    names.text = "Totally Overpowered Machine";
                    dialogue.text = "HELLO SECTOR VIII! I AM YOUR SOON TO BE NEW LEADER T.O.M, THE TOTALLY OVERPOWERED MACHINE READY TO DESTROY YOUR WORLD FROM THE INSIDE OUT. SYNCOPIA YOU ARE MY PRIMARY TARGET, IN JUST A COUPLE OF LONG HOURS I WILL HAVE CONTROL OF EVERY ORIGIN SECTOR. VICTORY IS MINE!!! AHAHAHAHAHA!";
                    AkSoundEngine.PostEvent("Level0_Tom1", gameObject);
                    yield return new WaitForSeconds(29.50f);
                    imgTom.SetActive(false);
                    imgSyncopia.SetActive(true);
                    names.text = "Syncopia";
                    dialogue.text = "Calling all Cadets, calling all cadets. This is leader Syncopia of Sector 8. We are in need of any cadet willing and able to defend Sector 8 from the nasty attacks created by the evil mind of T.O.M…. I’ll give you a ship upgrade, maybe, perhaps. Most likely not.";
                    AkSoundEngine.PostEvent("Level0_Syncopia1", gameObject);
                    yield return new WaitForSeconds(22f);
                    imgSyncopia.SetActive(false);
                    imgDamon.SetActive(true);
                    names.text = "Damon";
                    dialogue.text = "Defending Sector VIII you say? Easy. Do me a favor and keep that upgrade for yourself, your systems sound a bit rusted.";
                    AkSoundEngine.PostEvent("Level0_Damon1", gameObject);
                    yield return new WaitForSeconds(11f);
                    imgDamon.SetActive(false);
                    imgSyncopia.SetActive(true);
                    names.text = "Syncopia";
                    dialogue.text = "Should I pencil your name in as Cocky and age as still needs maturing?";
                    AkSoundEngine.PostEvent("Level0_Syncopia2", gameObject);
                    yield return new WaitForSeconds(6f);
                    imgSyncopia.SetActive(false);
                    imgDamon.SetActive(true);
                    names.text = "Damon";
                    dialogue.text = "The name’s Damon… and I’m aged to perfection like a fine wine.";
                    AkSoundEngine.PostEvent("Level0_Damon2", gameObject);
                    yield return new WaitForSeconds(5.5f);
                    imgDamon.SetActive(false);
                    imgSyncopia.SetActive(true);
                    names.text = "Syncopia";
                    dialogue.text = "*Mutters* First Name___ Damon… Last Name___ Fine Boxed Wine. Anything else I need to know before your training?";
                    AkSoundEngine.PostEvent("Level0_Syncopia3", gameObject);
                    yield return new WaitForSeconds(8);
                    imgSyncopia.SetActive(false);
                    imgDamon.SetActive(true);
                    names.text = "Damon";
                    dialogue.text = "That should be everything. You can skip the training.";
                    AkSoundEngine.PostEvent("Level0_Damon3", gameObject);
                    yield return new WaitForSeconds(5);
                    imgDamon.SetActive(false);
                    imgSyncopia.SetActive(true);
                    names.text = "Syncopia";
                    dialogue.text = "Alright hotshot, use the left analog stick or WASD to move the ship, and the right stick or mouse cursor to aim your blaster. To fire the blaster, hold down the Right Trigger or Left Mouse button.";
                    AkSoundEngine.PostEvent("Level0_Syncopia4", gameObject);
                    yield return new WaitForSeconds(15);
                    imgSyncopia.SetActive(false);
                    DialogueChar = 5;
                    DialogueBox.SetBool("IsUp", false);
                    ActiveBox.SetBool("IsUp", false);
                    // dial1 is set only after the last line. Stopping the sequence early leaves it
                    // false, so a later run with 100 would play the whole opening again.
                    SaveGame.instance.dial1 = true;
                    playerScript.lockControls = false;
                    SaveGame.instance.isPlayingDial = false;
                    JsonStatsManager.instance.SaveToFile();
                    //Back to Idle
                    yield break;
                }
                else
                {
                    // This path leaves DialogueChar at 100 and does not clear isPlayingDial or
                    // save. It only lowers the boxes raised by OnTriggerEnter.
                    DialogueBox.SetBool("IsUp", false);
                    ActiveBox.SetBool("IsUp", false);
                    yield break;
                }
            }
            // Example: 36 or -1 match no branch and leave here with both boxes lowered and
            // DialogueChar unchanged, so a later run takes the same path.
            if (DialogueChar != 101)
            {
                DialogueBox.SetBool("IsUp", false);
                ActiveBox.SetBool("IsUp", false);
                yield break;
            }
        } while (DialogueChar != 101);
        // The closing sequence, reached only with DialogueChar 101 and gated by
        // SaveGame.instance.dial2. While dial2 is false it plays four lines over 37.5 seconds (9.5
        // + 11 + 11 + 6); otherwise it only lowers the boxes. Controls are not locked here.
        if (SaveGame.instance.dial2 == false)
        {
            imgLogan.SetActive(true);
            names.text = "Logan";
            dialogue.text = "You did it! You eliminated T.O.M! You saved the origin sectors and we can finally get back to our normal lives again.";
            AkSoundEngine.PostEvent("LevelPost_Logan", gameObject);
            yield return new WaitForSeconds(9.50f);
            imgLogan.SetActive(false);
            imgSyncopia.SetActive(true);
            names.text = "Syncopia";
            dialogue.text = "I knew you could save the Origin Sectors Cadet! Great Work! Ok maybe I doubted your skills a little, but you did it, Your cocky snarky attitude saved us. Well more importantly me!";
            AkSoundEngine.PostEvent("LevelPost_Syncopia", gameObject);
            yield return new WaitForSeconds(11f);
            imgSyncopia.SetActive(false);
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Well well. A hero is always welcome to Sector VIII. Come back any time you hear? I always got some cool upgrades in the Garage. Enjoy your journey back to Solana. ";
            AkSoundEngine.PostEvent("LevelPost_Pete", gameObject);
            yield return new WaitForSeconds(11f);
            imgPete.SetActive(false);
            imgDamon.SetActive(true);
            names.text = "Damon";
            dialogue.text = "I told you guys. It would be a piece of cake. ";
            AkSoundEngine.PostEvent("LevelPost_Damon", gameObject);
            yield return new WaitForSeconds(6f);
            imgDamon.SetActive(false);
            DialogueBox.SetBool("IsUp", false);
            ActiveBox.SetBool("IsUp", false);
            // dial2 is set after the last line, so stopping the sequence early leaves it false,
            // and a later run with 101 plays the whole sequence again.
            SaveGame.instance.dial2 = true;
            SaveGame.instance.isPlayingDial = false;
            JsonStatsManager.instance.SaveToFile();
        }
        else
        {
            DialogueBox.SetBool("IsUp", false);
            ActiveBox.SetBool("IsUp", false);
        }
    }
    
    /// <summary>
    /// Timed close for Update's objective lines. After 4.5 seconds it empties both text fields,
    /// hides four portraits and lowers the boxes. It does not hide imgTom, unlock controls or touch
    /// isPlayingDial. If two copies run at once, the first to finish clears the display for both.
    /// </summary>
    IEnumerator EndObjDialogueText()
    {
        yield return new WaitForSeconds(4.5f);
        names.text = "";
        dialogue.text = "";
        imgSyncopia.SetActive(false);
        imgPete.SetActive(false);
        imgDamon.SetActive(false);
        imgLogan.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
    }
   
    /// <summary>
    /// Public way to cut off any dialogue on this component. As an iterator method, calling it
    /// alone runs nothing; it must be passed to StartCoroutine. Type, HUBText and
    /// EndObjDialogueText are stopped before they reach their own closing steps, so their
    /// isPlayingDial clearing, flag writes and SaveToFile calls do not happen.
    /// </summary>
    public IEnumerator EndDialogue()
    {
        // StopAllCoroutines affects only coroutines running on this MonoBehaviour. Coroutines that
        // other scripts started on their own components keep running.
        StopAllCoroutines();
        // WaitForSeconds follows Time.timeScale, so with the game paused at scale 0 the reset
        // below waits until time runs again.
        yield return new WaitForSeconds(.1f);
        AkSoundEngine.PostEvent("DialogueStop", gameObject);
        // Both text fields are emptied and all five portraits are hidden, including imgTom, which
        // EndObjDialogueText and HUBText leave as they are.
        names.text = "";
        dialogue.text = "";
        imgSyncopia.SetActive(false);
        imgPete.SetActive(false);
        imgDamon.SetActive(false);
        imgLogan.SetActive(false);
        imgTom.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
        // Controls are released in every case, including when the stopped routine had never locked
        // them.
        playerScript.lockControls = false;
    }

    /// <summary>
    /// Picks one hub line for unspent points. Unlock lines are checked in a fixed order, each
    /// needing its PlayerPrefs key equal to 1 and its SaveGame.instance dial flag still false. The
    /// first match plays and sets its flag, so each unlock line is heard once and earlier entries
    /// win. PlayerPrefs.GetInt returns 0 for a missing key, which counts as not unlocked.
    /// </summary>
    IEnumerator HUBText()
    {
        // Update has already set isPlayingHub before this half-second wait, so frames during the
        // wait do not start a second copy.
        yield return new WaitForSeconds(.5f);
        DialogueBox.SetBool("IsUp", true);
        ActiveBox.SetBool("IsUp", true);

        // Example: with Orange at 1 and dial6 false, the first line plays and dial6 becomes true.
        // On a later start with Bumble at 1 and dial7 false, the second line plays. If Orange is 1
        // but dial6 is already true, the check moves on down the list.
        if (SaveGame.instance.dial6 == false && PlayerPrefs.GetInt("Orange") == 1)
        {
            // Only this first unlock uses PSkin1. The later branches reuse three lines in turn:
            // the dial7, 10, 13 and 16 branches share PSkin2, the dial8, 11, 14 and 17 branches
            // share PSkin3, and the dial9, 12, 15 and 18 branches share PHub4. They differ only in
            // PlayerPrefs key, flag and wait.
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Hey hey! You defeated the Cooling Fan and with that there's some fresh new upgrades waiting for you in the garage, when you're ready of course.";
            AkSoundEngine.PostEvent("PSkin1", gameObject);
            yield return new WaitForSeconds(5);
            // Each unlock branch changes only the in-memory flag. Unlike Type's branches, this
            // routine makes no SaveToFile call.
            SaveGame.instance.dial6 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial7 == false && PlayerPrefs.GetInt("Bumble") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Why don't you come by into the garage and get yourself a new coat of paint.";
            AkSoundEngine.PostEvent("PSkin2", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial7 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial8 == false && PlayerPrefs.GetInt("Confetti") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Hey hey! I was able to synthesize a new paint for you. Don't worry, it's better than the last one. I sware.";
            AkSoundEngine.PostEvent("PSkin3", gameObject);
            yield return new WaitForSeconds(5);
            SaveGame.instance.dial8 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial9 == false && PlayerPrefs.GetInt("Chromium") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "An upgrade awaits for installation.";
            AkSoundEngine.PostEvent("PHub4", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial9 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial10 == false && PlayerPrefs.GetInt("ChromiumR") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Why don't you come by into the garage and get yourself a new coat of paint.";
            AkSoundEngine.PostEvent("PSkin2", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial10 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial11 == false && PlayerPrefs.GetInt("LavaTube") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Hey hey! I was able to synthesize a new paint for you. Don't worry, it's better than the last one. I sware.";
            AkSoundEngine.PostEvent("PSkin3", gameObject);
            yield return new WaitForSeconds(5);
            SaveGame.instance.dial11 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial12 == false && PlayerPrefs.GetInt("Venom") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "An upgrade awaits for installation.";
            AkSoundEngine.PostEvent("PHub4", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial12 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial13 == false && PlayerPrefs.GetInt("NeonLights") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Why don't you come by into the garage and get yourself a new coat of paint.";
            AkSoundEngine.PostEvent("PSkin2", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial13 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial14 == false && PlayerPrefs.GetInt("Phantom") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Hey hey! I was able to synthesize a new paint for you. Don't worry, it's better than the last one. I sware.";
            AkSoundEngine.PostEvent("PSkin3", gameObject);
            yield return new WaitForSeconds(5);
            SaveGame.instance.dial14 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial15 == false && PlayerPrefs.GetInt("Ghost") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "An upgrade awaits for installation.";
            AkSoundEngine.PostEvent("PHub4", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial15 = true;
            //Back to Idle
        }
        else if (SaveGame.instance.dial16 == false && PlayerPrefs.GetInt("BPinstripe") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Why don't you come by into the garage and get yourself a new coat of paint.";
            AkSoundEngine.PostEvent("PSkin2", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial16 = true;
        }
        else if (SaveGame.instance.dial17 == false && PlayerPrefs.GetInt("Poison") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "Hey hey! I was able to synthesize a new paint for you. Don't worry, it's better than the last one. I sware.";
            AkSoundEngine.PostEvent("PSkin3", gameObject);
            yield return new WaitForSeconds(5);
            SaveGame.instance.dial17 = true;
        }
        else if (SaveGame.instance.dial18 == false && PlayerPrefs.GetInt("Gold") == 1)
        {
            imgPete.SetActive(true);
            names.text = "Pete";
            dialogue.text = "An upgrade awaits for installation.";
            AkSoundEngine.PostEvent("PHub4", gameObject);
            yield return new WaitForSeconds(3);
            SaveGame.instance.dial18 = true;
        }
        else
        {
            // With no unheard unlock, Random.Range(1, 9) gives 1 to 8 and picks one of eight
            // generic lines, each held for 3 seconds. These lines set no flag, so the same one can
            // come up again on a later start.
            int DialogueSelect = Random.Range(1, 9);
            if (DialogueSelect == 1)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "Hey hey! I have a skill point ready for you.";
                AkSoundEngine.PostEvent("PHub1", gameObject);
                yield return new WaitForSeconds(3);
            } //Skill point
            if (DialogueSelect == 2)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "Hey hey! I got an upgrade waiting for you in the garage when you are ready.";
                AkSoundEngine.PostEvent("PHub2", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 1
            if (DialogueSelect == 3)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "The virus is growing exponentially stronger but so are you, stop by for a new upgrade.";
                AkSoundEngine.PostEvent("PHub3", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 2
            if (DialogueSelect == 4)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "An upgrade awaits for installation.";
                AkSoundEngine.PostEvent("PHub4", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 3
            if (DialogueSelect == 5)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "Hey hey, look at that a new upgrade just arrived.";
                AkSoundEngine.PostEvent("PHub5", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 4
            if (DialogueSelect == 6)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "Keep it up! The virus is getting weaker. I got a new upgrade ready for you.";
                AkSoundEngine.PostEvent("PHub6", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 5
            if (DialogueSelect == 7)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "A stat upgrade is ready.";
                AkSoundEngine.PostEvent("PHub7", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 6
            if (DialogueSelect == 8)
            {
                imgPete.SetActive(true);
                names.text = "Pete";
                dialogue.text = "The virus is deteriorating. I can install another part now.";
                AkSoundEngine.PostEvent("PHub8", gameObject);
                yield return new WaitForSeconds(3);
            } //Generic Dialogue 7
        }
        // Shared closing steps for every path above: four portraits are hidden (not imgTom) and
        // both boxes are lowered, while names and dialogue keep their last text.
        imgSyncopia.SetActive(false);
        imgPete.SetActive(false);
        imgDamon.SetActive(false);
        imgLogan.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
        //Back to Idle
    }
}

/*
 * Runs a two-stage tutorial encounter. Entering the trigger raises the walls and activates the
 * initial spawner, and Update then polls each frame. Once initialSpawner is destroyed, the four
 * further spawners go live, a dialogue line plays and the player camera's bossCam flag is cleared.
 * Once those four are also destroyed, the walls drop and a closing line plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class TutorialSpawners : MonoBehaviour
{
    public GameObject initialSpawner, spawner1, spawner2, spawner3, spawner4;
    bool checkUpdate;
    private BoxCollider box;
    private BossCamera cam;
    private PlayerCamera playerCam;
    public GameObject[] walls;
    bool checkWalls;
    Rigidbody playerRigidbody;
    public Animator DialogueBox;
    public Animator ActiveBox;
    public TextMeshProUGUI names;
    public TextMeshProUGUI dialogue;
    public GameObject imgLogan;
    
    void Start()
    {
        initialSpawner.SetActive(false);
        spawner1.SetActive(false);
        spawner2.SetActive(false);
        spawner3.SetActive(false);
        spawner4.SetActive(false);
        box = GetComponent<BoxCollider>();
        // BossCamera must sit on this same object; its camPosition is destroyed when the first
        // stage ends.
        cam = GetComponent<BossCamera>();
        playerCam = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<PlayerCamera>();
        playerRigidbody = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        foreach (var wall in walls)
        {
            wall.SetActive(false);
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            checkUpdate = true;
            initialSpawner.SetActive(true);
            // Disabling the box collider keeps the trigger from firing again, so the sequence runs
            // once.
            box.enabled = false;
            foreach (var wall in walls)
            {
                wall.SetActive(true);
            }
        }
    }

    public void CheckSpawners()
    {
        // Unity's == null is also true for a destroyed object, which is how the end of the first
        // stage is detected.
        if(initialSpawner ==null)
        {
            spawner1.SetActive(true);
            spawner2.SetActive(true);
            spawner3.SetActive(true);
            spawner4.SetActive(true);
            StartCoroutine("Dialogue");
            playerCam.bossCam =false;
            Destroy(cam.camPosition);
            // Switching the flags stops this check and starts WallCheck polling, so Dialogue is
            // started only once.
            checkUpdate = false;
            checkWalls = true;
        }
    }

    public void WallCheck()
    {
        // All four spawners must be destroyed; while any remains, the walls stay up and polling
        // continues.
        if(spawner1 == null&&spawner2 == null&& spawner3 == null&& spawner4 == null)
        {
            foreach (var wall in walls)
            {
                wall.SetActive(false);
            }
            // With an empty walls array the closing Dialogue2 is skipped, though checkWalls is
            // still cleared.
            if (walls.Length > 0)
            {
                StartCoroutine("Dialogue2");
            }
            checkWalls = false;
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        if (checkUpdate ==true)
        {
            CheckSpawners();
        }
        if(checkWalls ==true)
        {   
            WallCheck();
        }           
    }
    /// <summary>
    /// Shows the warning line for 7.5 seconds alongside a sound event, then clears the text and
    /// lowers both boxes; Dialogue2 does the same over 3.5 seconds.
    /// </summary>
    IEnumerator Dialogue()
    {
        DialogueBox.SetBool("IsUp", true);
        ActiveBox.SetBool("IsUp", true);
        imgLogan.SetActive(true);
        names.text = "Logan";
        dialogue.text = "WATCH OUT! That’s a Shell Node, it will try to collide with your ship. Shoot at them before they reach you.";
        AkSoundEngine.PostEvent("TutorialLine_07", gameObject);
        yield return new WaitForSeconds(7.5f);
        names.text = "";
        dialogue.text = "";
        imgLogan.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
    }

    IEnumerator Dialogue2()
    {
        DialogueBox.SetBool("IsUp", true);
        ActiveBox.SetBool("IsUp", true);
        imgLogan.SetActive(true);
        names.text = "Logan";
        dialogue.text = "Nice Work!";
        AkSoundEngine.PostEvent("TutorialLine_05", gameObject);
        yield return new WaitForSeconds(3.5f);
        names.text = "";
        dialogue.text = "";
        imgLogan.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
    }
}

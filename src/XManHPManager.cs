/*
 * Drives a segmented UI health bar from the XManFSM on the same GameObject, with one segment for
 * every 125 health. Start hides both bar objects and takes a first copy of the current and max
 * health. Each Update re-reads both values, works out the segment counts, and shifts Image
 * references between the shown lists and their parked lists toward those counts. The top image of
 * healthBar is then given a partial fill for what remains of its 125 block.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class XManHPManager : MonoBehaviour
{
    [Header("Health Attributes")]
    public float health; //Enemy Current Health
    public float maxhealth; //Enemy Max Health
    public float numOfSections; //Number of health bar segments
    public Sprite fullHealthBar;
    public List<Image> healthBar = new List<Image>();
    public List<Image> activeHealthSegments = new List<Image>();
    public List<Image> activeGreyHealthSegments = new List<Image>();
    public float numOfMAXHPSections;

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storage = new List<Image>();
    [HideInInspector]
    public List<Image> inactiveHealthSegments = new List<Image>();
    [HideInInspector]
    public List<Image> inactiveGreyHealthSegments = new List<Image>();
    [HideInInspector]
    public List<Image> storageShield = new List<Image>();
    [HideInInspector]
    public List<Image> inactiveShieldSegments = new List<Image>();
    [HideInInspector]
    public List<Image> inactiveGreyShieldSegments = new List<Image>();

    [HideInInspector]
    public float minShield;
    [HideInInspector]
    public float minhealth;

    public GameObject hpbar;
    public GameObject hpbar2;

    XManFSM XManFSM;

    // Start is called before the first frame update
    void Start()
    {
        // The bars stay hidden until an Update finds the copied health above zero.
        hpbar.SetActive(false);
        hpbar2.SetActive(false);

        XManFSM = GetComponent<XManFSM>();
        health = XManFSM.currentHealth;
        maxhealth = XManFSM.maxHealth;

    }

    // Update is called once per frame
    void Update()
    {
        // This check reads health from the previous frame's copy (or from Start), so visibility
        // changes one frame after the FSM value crosses zero.
        if (health <= 0)
        {
            hpbar.SetActive(false);
            hpbar2.SetActive(false);
        }

        else
        {
            hpbar.SetActive(true);
            hpbar2.SetActive(true);
        }

        health = XManFSM.currentHealth;
        maxhealth = XManFSM.maxHealth;

        // The count is floored, so exact multiples of 125 add no extra segment. 300 gives 1 +
        // 299/125 = 3.39, floored to 3. 250 gives 2.992, floored to 2. 0 gives 0.992, floored to
        // 0, which leaves no segments.
        numOfSections = 1 + ((health - 1) / 125);
        numOfSections = Mathf.Floor(numOfSections);
        numOfMAXHPSections = 1 + ((maxhealth - 1) / 125);
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);
        // This is the health held by the full segments under the top one. With 3 segments it is
        // 250, so health 300 fills the top to (300 - 250) / 125 = 0.4.
        minhealth = 125 * (numOfSections - 1);

        // The top segment is refilled before the resize, so after growth the previous top, which
        // may be partly filled, shows as full.
        if (healthBar.Count != 0)
        {
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }

        // The loop runs only while i is below the live Count, so an empty list never grows here.
        // Each pass moves one image at most while i keeps rising, so going from 6 to 1 stops at 3
        // this frame and settles later. Images are parked and taken back at the end of the
        // inactive list, which needs enough entries to cover growth.
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int a = activeHealthSegments.Count - 1;
                Image im = activeHealthSegments[a];
                inactiveHealthSegments.Add(im);
                im.enabled = false;
                im.gameObject.SetActive(false);

                activeHealthSegments.RemoveAt(a);
            }

            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                int a = inactiveHealthSegments.Count - 1;
                Image im = inactiveHealthSegments[a];
                activeHealthSegments.Add(im);
                im.gameObject.SetActive(true);

                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;

                inactiveHealthSegments.RemoveAt(a);

            }

        }

        // The grey list is kept to the same max-health count by the same rules.
        for (int i = 0; i < activeGreyHealthSegments.Count; i++)
        {
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int a = activeGreyHealthSegments.Count - 1;
                Image im = activeGreyHealthSegments[a];
                inactiveGreyHealthSegments.Add(im);
                im.enabled = false;
                im.gameObject.SetActive(false);

                activeGreyHealthSegments.RemoveAt(a);
            }

            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int a = inactiveGreyHealthSegments.Count - 1;
                Image im = inactiveGreyHealthSegments[a];
                activeGreyHealthSegments.Add(im);
                im.gameObject.SetActive(true);

                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;

                inactiveGreyHealthSegments.RemoveAt(a);
            }
        }

        // Removed images go to storage with a zero fill, and returning ones come from the end of
        // storage at full fill, so storage must hold enough images for the target.
        for (int i = 0; i < healthBar.Count; i++)
        {

            if (healthBar.Count > numOfSections)
            {
                int a = healthBar.Count - 1;
                Image im = healthBar[a];
                storage.Add(im);

                healthBar[healthBar.Count - 1].fillAmount = 0;
                healthBar.RemoveAt(healthBar.Count - 1);
            }

            if (healthBar.Count < numOfSections)
            {
                int a = storage.Count - 1;
                Image im = storage[a];
                healthBar.Add(im);
                healthBar[healthBar.Count - 1].fillAmount = 1;
                storage.RemoveAt(storage.Count - 1);
            }

        }


        if (healthBar.Count != 0)
        {
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / 125;
        }
    }

}

/*
 * Mirrors the current and max health of the HardDriveFSM on the same GameObject into a segmented
 * UI health bar, one segment per 2000 health. Start hides both bar objects and copies the two
 * values once. Each Update re-reads the values, works out how many segments each one needs, and
 * moves Image references between the visible lists and their parked lists until the counts match.
 * The top image of healthBar then shows, as a partial fill, how much of its 2000 block is left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HardDriveManager : MonoBehaviour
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

    HardDriveFSM HardDriveFSM;

    // Start is called before the first frame update
    void Start()
    {
        // Both bars start hidden, and Update shows them again on its first frame if the copied
        // health is above zero.
        hpbar.SetActive(false);
        hpbar2.SetActive(false);

        HardDriveFSM = GetComponent<HardDriveFSM>();
        health = HardDriveFSM.currentHealth;
        maxhealth = HardDriveFSM.maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // This check reads health as it was copied on the previous frame (or in Start), so showing
        // or hiding follows the FSM value one frame late.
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


        health = HardDriveFSM.currentHealth;
        maxhealth = HardDriveFSM.maxHealth;

        // Segments are rounded down, so an exact multiple of 2000 opens no extra one. 4500 gives 1
        // + 4499/2000 = 3.25, floored to 3. 4000 gives 2.9995, floored to 2. 0 gives 0.9995,
        // floored to 0, which empties the bar.
        numOfSections = 1 + ((health - 1) / 2000);
        numOfSections = Mathf.Floor(numOfSections);
        numOfMAXHPSections = 1 + ((maxhealth - 1) / 2000);
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);
        // This is the health covered by the full segments below the top one. With 3 segments it is
        // 4000, so health 4500 leaves the top fill at (4500 - 4000) / 2000 = 0.25.
        minhealth = 2000 * (numOfSections - 1);

        if (healthBar.Count != 0)
        {
            // The current top is set to full before the list changes, so if the bar grows, the old
            // top (which may hold a partial fill) becomes a full lower segment.
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }

        // The bound is the live Count, so an empty list is never refilled here. Each pass moves at
        // most one image while i also advances, so a drop from 6 to 1 stops at 3 this frame and
        // finishes on later frames. Images go on the end of the inactive list and come back from
        // that end, in reverse order, and that list must hold enough images to grow.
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

        // The grey list follows the same rules and is sized to the same max-health segment count.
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

        // Shrinking parks the top image in storage with an empty fill. Growing takes the last
        // image back from storage at full fill, so storage must hold enough images for the target.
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
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / 2000;
        }
    }

}

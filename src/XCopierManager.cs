/*
 * Drives a boss health bar made of 1000-point segments and reads CopierFSM's health every frame.
 * Health images move between healthBar and storage to match the current segment count. The active
 * and inactive slot lists, including a grey trail set, are kept at the max-health segment count.
 * The last image in healthBar shows how far into the current 1000 the health is, and both bar
 * objects hide at zero health.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using TMPro;

public class XCopierManager : MonoBehaviour
{
    [Header("Health Attributes")]
    public float health;
    public float maxhealth;

    /// <summary>
    /// This is the number of 1000-point segments the current health spans.
    /// </summary>
    public float numOfSections;

    public Sprite fullHealthBar;
    public List<Image> healthBar;
    /// <summary>
    /// These are the visible slots for max health; any surplus moves to inactiveHealthSegments.
    /// </summary>
    public List<Image> activeHealthSegments;
    public List<Image> activeGreyHealthSegments;
    public float numOfMAXHPSections;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storage;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveHealthSegments;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyHealthSegments;

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storageShield;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveShieldSegments;
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyShieldSegments;

    [HideInInspector]
    public float minShield;
    /// <summary>
    /// This is the health at the bottom of the current top segment, and the top segment fills from
    /// here.
    /// </summary>
    [HideInInspector]
    public float minhealth;

    public GameObject hpbar;
    public GameObject hpbar2;

    #region Copier Calls
    /// <summary>
    /// CopierFSM is the health source and must be on the same object.
    /// </summary>
    CopierFSM CopierFSM;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        hpbar.SetActive(false);
        hpbar2.SetActive(false);

        #region Copier Calls
        CopierFSM = GetComponent<CopierFSM>();
        #endregion
        health = CopierFSM.currentHealth;
        maxhealth = CopierFSM.maxHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // Visibility is set every frame, so the bars reappear if health rises above zero again.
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
        #region Copier Calls
        health = CopierFSM.currentHealth;
        maxhealth = CopierFSM.maxHealth;
        #endregion
        // For positive health this gives health/1000 rounded up: 2500 gives floor(1 + 2499/1000) =
        // floor(3.499) = 3, and 2000 gives floor(2.999) = 2. Health 0 gives 0.
        numOfSections = (1 + ((health - 1) / 1000));
        numOfSections = Mathf.Floor(numOfSections);

        numOfMAXHPSections = (1 + ((maxhealth - 1) / 1000));
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);


        // With health 2500 and 3 segments, minhealth is 2000.
        minhealth = 1000 * (numOfSections - 1);
        if (healthBar.Count != 0)
        {
            // The current top image is refilled before the segments are synced, and the last step
            // sets its real fill.
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }


        // Shrinking removes one image per pass while the loop bound falls, so going from 5 slots
        // to 1 stops at 2 this frame and finishes on the next frame. Growing keeps pace with the
        // rising count and completes in one frame.
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int lastIndex = activeHealthSegments.Count - 1;
                Image lastAddedImage = activeHealthSegments[lastIndex];
                inactiveHealthSegments.Add(lastAddedImage);
                lastAddedImage.enabled = false;
                lastAddedImage.gameObject.SetActive(false);
                activeHealthSegments.RemoveAt(lastIndex);

            }
            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                // Taking from the end of the inactive list means the most recently hidden slot
                // comes back first, and this step needs that list to have an image.
                int lastIndex = inactiveHealthSegments.Count - 1;
                Image lastAddedImage = inactiveHealthSegments[lastIndex];
                activeHealthSegments.Add(lastAddedImage);
                lastAddedImage.gameObject.SetActive(true);
                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;
                inactiveHealthSegments.RemoveAt(lastIndex);
            }
        }

        // trails images gray hp
        for (int i = 0; i < activeGreyHealthSegments.Count; i++)
        {
            // This repeats the slot sync above for the grey trail images.
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int lastIndex = activeGreyHealthSegments.Count - 1;
                Image lastAddedImage = activeGreyHealthSegments[lastIndex];
                inactiveGreyHealthSegments.Add(lastAddedImage);
                lastAddedImage.enabled = false;
                lastAddedImage.gameObject.SetActive(false);
                activeGreyHealthSegments.RemoveAt(lastIndex);

            }
            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int lastIndex = inactiveGreyHealthSegments.Count - 1;
                Image lastAddedImage = inactiveGreyHealthSegments[lastIndex];
                activeGreyHealthSegments.Add(lastAddedImage);
                lastAddedImage.gameObject.SetActive(true);
                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;
                inactiveGreyHealthSegments.RemoveAt(lastIndex);
            }
        }

        // Health images are parked in storage instead of being disabled. A removed segment is
        // emptied to fillAmount 0, and a returned one starts full.
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (healthBar.Count > numOfSections)
            {
                int lastIndex = healthBar.Count - 1;
                Image lastAddedImage = healthBar[lastIndex];
                storage.Add(lastAddedImage);

                healthBar[healthBar.Count - 1].fillAmount = 0;
                healthBar.RemoveAt(healthBar.Count - 1);

            }
            // The bar can grow only if storage holds a spare image.
            if (healthBar.Count < numOfSections)
            {
                int lastIndex = storage.Count - 1;
                Image lastAddedImage = storage[lastIndex];
                healthBar.Add(lastAddedImage);
                healthBar[healthBar.Count - 1].fillAmount = 1;
                storage.RemoveAt(storage.Count - 1);
            }
        }
        if (healthBar.Count != 0)
        {
            // This sets the top segment's fill: health 2500 with minhealth 2000 gives 500/1000 =
            // 0.5, and health 2000 with minhealth 1000 gives 1.0.
            healthBar[healthBar.Count - 1].fillAmount = ((health - minhealth) / 1000);
        }
    }
}

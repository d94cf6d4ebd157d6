/*
 * Draws the data wall's health as stacked bar segments worth 2500 health each, copying current and
 * maximum health from the DataWallFSM on the same object every frame. Update sizes the coloured
 * and grey segment lists to the count needed for maximum health, moving images to and from hidden
 * pools, then sizes healthBar to the count needed for current health. Full segments stay filled
 * and the last one shows the remainder of its 2500 slice. Both bar objects are hidden once health
 * reaches zero.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Playables;

public class DataWalHPManager : MonoBehaviour
{
    [Header("Health Attributes")]
    public float health;
    public float maxhealth;

    public float numOfSections;
    public Sprite fullHealthBar;
    public List<Image> healthBar;
    public List<Image> activeHealthSegments;
    public List<Image> activeGreyHealthSegments;
    public float numOfMAXHPSections;
    /// <summary>
    /// Images taken off healthBar when fewer sections are needed; refilling takes from its end.
    /// </summary>
    [Header("Hidden Objects")] [HideInInspector] public List<Image> storage;
	[Header("Hidden Objects")] [HideInInspector] public List<Image> inactiveHealthSegments;
    [Header("Hidden Objects")] [HideInInspector] public List<Image> inactiveGreyHealthSegments;

	[Header("Hidden Objects")] [HideInInspector] public List<Image> storageShield;
	[Header("Hidden Objects")] [HideInInspector] public List<Image> inactiveShieldSegments;
    [Header("Hidden Objects")] [HideInInspector] public List<Image> inactiveGreyShieldSegments;

    [HideInInspector] public float minShield;
    [HideInInspector] public float minhealth;

    public GameObject hpbar;
    public GameObject hpbar2;

    DataWallFSM DataWallFSM;

    void Start()
    {
        hpbar.SetActive(false);
        hpbar2.SetActive(false);
        DataWallFSM = GetComponent<DataWallFSM>();
        health = DataWallFSM.currentHealth;
        maxhealth = DataWallFSM.health;
    }

    // Update is called once per frame

    void Update()
    {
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
        health = DataWallFSM.currentHealth;
        maxhealth = DataWallFSM.health;
        // Sections for current health: 1 + (health - 1) / 2500, floored, so 2500 gives 1, 2501
        // gives 2 and 7000 gives 3.
        numOfSections = 1 + ((health - 1) / 2500);
        numOfSections = Mathf.Floor(numOfSections);

        numOfMAXHPSections = 1 + ((maxhealth - 1) / 2500);
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);

        // Health covered by the full segments below the last one; with 7000 health that is 5000.
        minhealth = 2500 * (numOfSections - 1);

        if(healthBar.Count != 0)
        {
            // The current last bar is filled before the list may change, so a segment that stops
            // being last is left full.
            healthBar[healthBar.Count - 1].fillAmount = 1f;
        }
        
        // Each pass adds or removes at most one image and the bound follows the changing Count, so
        // the list may take more than one frame to reach its size; adding needs an image left in
        // the inactive list.
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int index = activeHealthSegments.Count - 1;
                Image go = activeHealthSegments[index];
                inactiveHealthSegments.Add(go);
                go.enabled = false;
                go.gameObject.SetActive(false);
                activeHealthSegments.RemoveAt(index);
            }
            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                int index = inactiveHealthSegments.Count - 1;
                Image go = inactiveHealthSegments[index];
                activeHealthSegments.Add(go);
                go.gameObject.SetActive(true);
                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;
                inactiveHealthSegments.RemoveAt(index);
            }
        }
        for (int j = 0; j < activeGreyHealthSegments.Count; j++)
        {
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int index = activeGreyHealthSegments.Count - 1;
                Image go = activeGreyHealthSegments[index];
                inactiveGreyHealthSegments.Add(go);
                go.enabled = false;
                go.gameObject.SetActive(false);
                activeGreyHealthSegments.RemoveAt(index);
            }
            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int index = inactiveGreyHealthSegments.Count - 1;
                Image go = inactiveGreyHealthSegments[index];
                activeGreyHealthSegments.Add(go);
                go.gameObject.SetActive(true);
                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;
                inactiveGreyHealthSegments.RemoveAt(index);
            }
        }

        //This loop removes the last bar segment when the number of bars that need to be displayed is less than the amount already displayed.
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (healthBar.Count > numOfSections)
            {
                int index = healthBar.Count - 1;
                Image go = healthBar[index];
                storage.Add(go);
                healthBar[healthBar.Count - 1].fillAmount = 0f;
                healthBar.RemoveAt(healthBar.Count - 1);
            }
            // Brings back the most recently stored image when more sections are needed.
            if (healthBar.Count < numOfSections)
            {
                int index = storage.Count - 1;
                Image go = storage[index];
                healthBar.Add(go);
                healthBar[healthBar.Count - 1].fillAmount = 1f;
                storage.RemoveAt(storage.Count - 1);
            }
        }
        if(healthBar.Count != 0)
        {
            // Last segment shows the remainder: 7000 health gives (7000 - 5000) / 2500 = 0.8.
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / 2500;
        }
           
    }
}

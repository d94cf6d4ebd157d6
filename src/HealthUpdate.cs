/*
 * Draws the player's health and shield as segmented UI bars worth 25 points per segment, reading
 * current health, shield and max health from the Player component on the same GameObject every
 * frame. Update first resizes four bar images according to max health. It then works out, for
 * health and then shield, how many segments are needed, moving Image segments between shown lists
 * and hidden spare lists. Each list is used as a stack: segments are taken from and returned to
 * its end. The Inspector lists must be in bar order, and the spare lists must start with enough
 * images for the largest bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HealthUpdate : MonoBehaviour
{
    //Health

    [Header("Health Attributes")]
    public float health;
    /// <summary>
    /// Overwritten from Player.maxHealth in Start and in every Update, so values set in the
    /// Inspector are replaced.
    /// </summary>
    public float maxhealth;
    /// <summary>
    /// Number of health segments to show this frame; after Update it is a whole number of at least
    /// 1.
    /// </summary>
    public float numOfSections;
    public Sprite fullHealthBar;
    /// <summary>
    /// Health segments currently shown, in bar order; the last one carries the fractional fill, and
    /// surplus ones are pushed onto storage.
    /// </summary>
    public List<Image> healthBar = new List<Image>();
    /// <summary>
    /// Segment images kept enabled to match numOfMAXHPSections; spares are popped from and pushed
    /// onto inactiveHealthSegments.
    /// </summary>
    public List<Image> activeHealthSegments = new List<Image>();
    public List<Image> activeGreyHealthSegments = new List<Image>();
    /// <summary>
    /// Whole segments spanned by maxhealth, e.g. 150 gives floor(1 + 149/25) = 6. The shield
    /// segment lists are sized by this value as well.
    /// </summary>
    public float numOfMAXHPSections;

    //Shields

    [Header("Shield Attributes")]
    public float shield;
    public float maxshield;
    public float numOfSectionsShield;
    public Sprite fullShieldBar;
    /// <summary>
    /// Shield counterpart of healthBar, with storageShield as its stack of hidden segments.
    /// </summary>
    public List<Image> shieldBar = new List<Image>();
    public List<Image> activeShieldSegments = new List<Image>();
    public List<Image> activeGreyShieldSegments = new List<Image>();

    public Image HealthBarWidth;
    public Image HealthBarGreyWidth;
    public Image ShieldBarWidth;
    public Image ShieldBarGreyWidth;

    //stores active but unused sections
    //Health
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storage = new List<Image>();

    /// <summary>
    /// These spare lists are pushed and popped at their ends, so segments come back in the reverse
    /// order they were removed.
    /// </summary>
    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveHealthSegments = new List<Image>();

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyHealthSegments = new List<Image>();

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> storageShield = new List<Image>();

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveShieldSegments = new List<Image>();

    [Header("Hidden Objects")]
    [HideInInspector]
    public List<Image> inactiveGreyShieldSegments = new List<Image>();

    /// <summary>
    /// Shield points covered by the full segments before the last one, 25 per segment.
    /// </summary>
    [HideInInspector]
    public float minShield;

    /// <summary>
    /// Health points covered by the full segments before the last one, 25 per segment.
    /// </summary>
    [HideInInspector]
    public float minhealth;

    private Player PlayerScript;

    /// <summary>
    /// Update dereferences the cached Player every frame, so a GameObject without a Player
    /// component makes Update throw NullReferenceException.
    /// </summary>
    void Start()
    {
        PlayerScript = GetComponent<Player>();
        health = PlayerScript.currentHealth;
        shield = PlayerScript.shield;

        maxhealth = PlayerScript.maxHealth;
    }

    void Update()
    {
        health = PlayerScript.currentHealth;
        shield = PlayerScript.shield;
        maxhealth = PlayerScript.maxHealth;

        //widen the bars by 20 for every 25 max HP from 150 up to 525
        for (int step = 0; step < 15; step++)
        {
            // For step s the band is [150 + 25s, 175 + 25s); e.g. maxHealth 200 falls in step 2,
            // giving width 160. Values under 150, or 525 and above, match no band and leave the
            // widths unchanged.
            float lower = 150f + 25f * step;
            if (PlayerScript.maxHealth >= lower && PlayerScript.maxHealth < lower + 25f)
            {
                SetBarWidths(120f + 20f * step);
                break;
            }
        }

        //Convert HP to Health bar sections
        //math for working out what bar section should be shown
        numOfSections = 1 + ((health - 1) / 25);
        // The clamp runs before Floor: health 0 gives 1 - 1/25 = 0.96, which is raised to 1, so
        // one segment stays on screen. Health 60 gives 3.36, which Floor turns into 3.
        if (numOfSections < 1)
        {
            numOfSections = 1;
        }
        numOfSections = Mathf.Floor(numOfSections);
        numOfMAXHPSections = 1 + ((maxhealth - 1) / 25);
        numOfMAXHPSections = Mathf.Floor(numOfMAXHPSections);

        // Health 60 gives 3 sections and minhealth 50, leaving 10/25 = 0.4 for the last segment's
        // fill.
        minhealth = 25 * (numOfSections - 1);

        //remove interpolation
        if (healthBar.Count != 0)
        {
            // Fills the current last segment completely before the list changes. If health has
            // risen into a new section, that segment is no longer last, and the final fill step
            // would not reach it.
            healthBar[healthBar.Count - 1].fillAmount = 1;
        }

        //moves health segments to appropriate section
        for (int i = 0; i < activeHealthSegments.Count; i++)
        {
            // The loop re-reads Count on every pass and moves at most one segment per pass:
            // shrinking from 8 to 6 pops two segments over two passes. An empty list skips the
            // loop entirely.
            if (activeHealthSegments.Count > numOfMAXHPSections)
            {
                int last = activeHealthSegments.Count - 1;
                Image segment = activeHealthSegments[last];
                inactiveHealthSegments.Add(segment);
                segment.enabled = false;
                segment.gameObject.SetActive(false);
                activeHealthSegments.RemoveAt(last);
            }
            if (activeHealthSegments.Count < numOfMAXHPSections)
            {
                // Pops the most recently hidden spare. If the spare list is empty, the index is -1
                // and the call throws ArgumentOutOfRangeException.
                int last = inactiveHealthSegments.Count - 1;
                Image segment = inactiveHealthSegments[last];
                activeHealthSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeHealthSegments[activeHealthSegments.Count - 1].enabled = true;
                inactiveHealthSegments.RemoveAt(last);
            }
        }

        //moves grey segments to appropriate section
        for (int i = 0; i < activeGreyHealthSegments.Count; i++)
        {
            if (activeGreyHealthSegments.Count > numOfMAXHPSections)
            {
                int last = activeGreyHealthSegments.Count - 1;
                Image segment = activeGreyHealthSegments[last];
                inactiveGreyHealthSegments.Add(segment);
                segment.enabled = false;
                segment.gameObject.SetActive(false);
                activeGreyHealthSegments.RemoveAt(last);
            }
            if (activeGreyHealthSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveGreyHealthSegments.Count - 1;
                Image segment = inactiveGreyHealthSegments[last];
                activeGreyHealthSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeGreyHealthSegments[activeGreyHealthSegments.Count - 1].enabled = true;
                inactiveGreyHealthSegments.RemoveAt(last);
            }
        }

        //moves inactive segments to inactive storage
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (healthBar.Count > numOfSections)
            {
                int last = healthBar.Count - 1;
                Image segment = healthBar[last];
                storage.Add(segment);
                // Surplus bar segments are hidden by emptying their fill, not by deactivating
                // them.
                healthBar[healthBar.Count - 1].fillAmount = 0;
                healthBar.RemoveAt(healthBar.Count - 1);
            }
            if (healthBar.Count < numOfSections)
            {
                int last = storage.Count - 1;
                Image segment = storage[last];
                healthBar.Add(segment);
                // A restored segment ends up before the final one, so it starts full.
                healthBar[healthBar.Count - 1].fillAmount = 1;
                storage.RemoveAt(storage.Count - 1);
            }
        }
        if (healthBar.Count != 0)
        {
            // Health 50 gives 2 sections and minhealth 25, so the fill is (50 - 25) / 25 = 1;
            // health 60 gives 0.4.
            healthBar[healthBar.Count - 1].fillAmount = (health - minhealth) / 25;
        }

        // SHIELD
        numOfSectionsShield = 1 + ((shield - 1) / 25);
        // Uses the same rule as health: shield 0 still shows one segment at fill 0, and shield 30
        // gives 2 sections with minShield 25 and fill 0.2.
        if (numOfSectionsShield < 1)
        {
            numOfSectionsShield = 1;
        }
        numOfSectionsShield = Mathf.Floor(numOfSectionsShield);

        minShield = 25 * (numOfSectionsShield - 1);

        if (shieldBar.Count != 0)
        {
            shieldBar[shieldBar.Count - 1].fillAmount = 1;
        }

        //moves shield segments to appropriate section
        for (int i = 0; i < activeShieldSegments.Count; i++)
        {
            // Both shield segment lists are matched to the health segment count,
            // numOfMAXHPSections, so the two bars show the same number of outlines.
            if (activeShieldSegments.Count > numOfMAXHPSections)
            {
                int last = activeShieldSegments.Count - 1;
                Image segment = activeShieldSegments[last];
                inactiveShieldSegments.Add(segment);
                segment.gameObject.SetActive(false);
                activeShieldSegments[activeShieldSegments.Count - 1].enabled = false;
                activeShieldSegments.RemoveAt(activeShieldSegments.Count - 1);
            }
            if (activeShieldSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveShieldSegments.Count - 1;
                Image segment = inactiveShieldSegments[last];
                activeShieldSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeShieldSegments[activeShieldSegments.Count - 1].enabled = true;
                inactiveShieldSegments.RemoveAt(inactiveShieldSegments.Count - 1);
            }
        }

        //moves grey segments to appropriate section
        for (int i = 0; i < activeGreyShieldSegments.Count; i++)
        {
            if (activeGreyShieldSegments.Count > numOfMAXHPSections)
            {
                int last = activeGreyShieldSegments.Count - 1;
                Image segment = activeGreyShieldSegments[last];
                inactiveGreyShieldSegments.Add(segment);
                segment.gameObject.SetActive(false);
                activeGreyShieldSegments[activeGreyShieldSegments.Count - 1].enabled = false;
                activeGreyShieldSegments.RemoveAt(activeGreyShieldSegments.Count - 1);
            }
            if (activeGreyShieldSegments.Count < numOfMAXHPSections)
            {
                int last = inactiveGreyShieldSegments.Count - 1;
                Image segment = inactiveGreyShieldSegments[last];
                activeGreyShieldSegments.Add(segment);
                segment.gameObject.SetActive(true);
                activeGreyShieldSegments[activeGreyShieldSegments.Count - 1].enabled = true;
                inactiveGreyShieldSegments.RemoveAt(inactiveGreyShieldSegments.Count - 1);
            }
        }
        //moves inactive segments to inactive storage
        for (int i = 0; i < shieldBar.Count; i++)
        {
            // Moves segments between shieldBar and storageShield with the same stack rules as the
            // health bar.
            if (shieldBar.Count > numOfSectionsShield)
            {
                int last = shieldBar.Count - 1;
                Image segment = shieldBar[last];
                storageShield.Add(segment);
                shieldBar[shieldBar.Count - 1].fillAmount = 0;
                shieldBar.RemoveAt(shieldBar.Count - 1);
            }
            if (shieldBar.Count < numOfSectionsShield)
            {
                int last = storageShield.Count - 1;
                Image segment = storageShield[last];
                shieldBar.Add(segment);
                shieldBar[shieldBar.Count - 1].fillAmount = 1;
                storageShield.RemoveAt(storageShield.Count - 1);
            }
        }
        if (shieldBar.Count != 0)
        {
            shieldBar[shieldBar.Count - 1].fillAmount = (shield - minShield) / 25;
        }
    }

    /// <summary>
    /// Sets all four bar images to the same width with a fixed height of 39, so the health and
    /// shield bars stay aligned.
    /// </summary>
    void SetBarWidths(float width)
    {
        HealthBarWidth.rectTransform.sizeDelta = new Vector2(width, 39f);
        HealthBarGreyWidth.rectTransform.sizeDelta = new Vector2(width, 39f);
        ShieldBarWidth.rectTransform.sizeDelta = new Vector2(width, 39f);
        ShieldBarGreyWidth.rectTransform.sizeDelta = new Vector2(width, 39f);
    }
}

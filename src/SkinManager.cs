using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Holds the skin materials and sets the player's material and lights for whichever skin flag is set in
/// SaveGame; one instance is kept alive from the main menu onward.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public Material[] playerSkins;
    [HideInInspector] public Light[] theLights;

    private GameObject thePlayer;
    [HideInInspector] public bool updateCalled;

    public static SkinManager instance;

    /// <summary>
    /// Singleton setup only happens when the scene named "MainMenu" is active; a copy started in
    /// any other scene never sets instance.
    /// </summary>
    private void Start()
    {
        string curScene = SceneManager.GetActiveScene().name;
        if (curScene == "MainMenu")
        {
            // Ensures singleton pattern:
            if (instance == null)
            { // there doesn't exist a reference to our class...
                instance = this; // ...so make this that reference
            }
            else if (instance != this)
            { // a reference already exists, and it isn't this
                // Destroy takes effect at the end of the frame, so DontDestroyOnLoad below still
                // runs on the duplicate first.
                Destroy(gameObject); // so destroy this - ensures that there is only one instance of Manager at one time
            }
            // Ensures our Manager persists between scenes:
            DontDestroyOnLoad(gameObject);
            return;
        }
    }
    void Update()
    {
        int currentLevel = SceneManager.GetActiveScene().buildIndex;

        // Build index 0 and survival mode are skipped; GameManager.instance must exist in every
        // other scene or this throws.
        if (currentLevel == 0 || GameManager.instance.survival)
        {
            return; // Don't do anything on the main menu screen!!!
        }

        // If the UpdateCalled is flase, or the player it found went with its scene, run the following code once!!!
        if (updateCalled == false || thePlayer == null)
        {
            GetPlayerInfo();

            // Change player lights
            ChangePlayerLights();

            // and its material: the saved skin's, first flag set in the chain's order, which is playerSkins' order
            SaveGame s = SaveGame.instance;
            thePlayer.GetComponent<Renderer>().material = playerSkins[System.Array.IndexOf(new[] { s.redSkin, s.blueSkin, s.phantomSkin,
                s.superSonicOrange, s.poisonPurple, s.electricBlue, s.venom, s.superSonicWhite, s.Passion, s.rainbow,
                s.destinationZero, s.Space, s.lava, s.ghost, s.gold }, true)];
        }
    }
    /// <summary>
    /// Only the first true skin flag in this chain applies, so the order decides which skin wins if
    /// several are set. If none is set, the lights are left as they are.
    /// </summary>
    public void ChangePlayerLights()
    {
        if (SaveGame.instance.redSkin)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }


        else if (SaveGame.instance.blueSkin)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.phantomSkin)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.superSonicOrange)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }  

        else if (SaveGame.instance.poisonPurple)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }

        else if (SaveGame.instance.electricBlue)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.venom)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }

        else if (SaveGame.instance.superSonicWhite)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }

        else if (SaveGame.instance.Passion)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }

        else if (SaveGame.instance.rainbow)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }

        else if (SaveGame.instance.destinationZero)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.Space)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 0;
            }
        }
        else if (SaveGame.instance.lava)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.ghost)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }

        else if (SaveGame.instance.gold)
        {
            for (int i = 0; i < theLights.Length; i++)
            {
                theLights[i].color = new Color32(255, 255, 255, 255);
                theLights[i].intensity = 1000;
            }
        }
    }
    /// <summary>
    /// Throws if no object tagged "Player" exists. This also replaces SaveGame.instance with
    /// whatever FindObjectOfType returns.
    /// </summary>
    public void GetPlayerInfo()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        SaveGame.instance = FindObjectOfType<SaveGame>();
        theLights = thePlayer.GetComponentsInChildren<Light>();
        updateCalled = true;
    }
}

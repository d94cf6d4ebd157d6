/*
 * Keeps one music object alive across scene loads and, every frame, sets the Wwise state group
 * MusicState from the active scene name. Start makes the object persistent, then either registers
 * it as the single instance or destroys it, so a copy placed in each scene does not duplicate.
 * Update checks the scene name against a fixed list of menu, hub, level and survival scenes. A
 * name not in the list sets nothing, so the last state set stays in force.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicManager : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance to reach Start; later copies compare against it.
    /// </summary>
    private static MusicManager musicInstance;

    private void Start()
    {
        // Runs before the check, so even a copy that is then destroyed is marked persistent first;
        // Destroy removes it regardless.
        DontDestroyOnLoad(gameObject);
        if (musicInstance == null)
        {
            musicInstance = this;
        }
        else
        {
            // A scene loaded again brings its own copy, which is removed here so only the first
            // object keeps running Update.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Runs every frame and sends SetState again even when the scene has not changed; at most one
    /// branch can match, since all the names differ.
    /// </summary>
    private void Update()
    {
        // Each check reads the active scene name again and compares it exactly, case and spaces
        // included; for example a scene named L1 New York sets Level1, while L1 new york matches
        // nothing.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            AkSoundEngine.SetState("MusicState", "Menu");
        }
        // The hub scene maps to the Tutorial state, not a hub state.
        if (SceneManager.GetActiveScene().name == "HUB")
        {
            AkSoundEngine.SetState("MusicState", "Tutorial");
            
        }
        
        if (SceneManager.GetActiveScene().name == "L1 New York")
        {
            AkSoundEngine.SetState("MusicState", "Level1");
        }
        if (SceneManager.GetActiveScene().name == "L2 Square")
        {
            AkSoundEngine.SetState("MusicState", "Level2");
        }
        
        if (SceneManager.GetActiveScene().name == "L3 Loop")
        {
            AkSoundEngine.SetState("MusicState", "Level3");
        }

        if (SceneManager.GetActiveScene().name == "L4 Race")
        {
            AkSoundEngine.SetState("MusicState", "Level4");
        }
        
        if (SceneManager.GetActiveScene().name == "L5 Xman Operation Turbulence")
        {
            AkSoundEngine.SetState("MusicState", "Level5");
        }
        
        if (SceneManager.GetActiveScene().name == "L6 Five")
        {
            AkSoundEngine.SetState("MusicState", "Level6");
        }
        
        if (SceneManager.GetActiveScene().name == "L7 Cool Floor")
        {
            AkSoundEngine.SetState("MusicState", "Level7");
        }
        
        if (SceneManager.GetActiveScene().name == "L8 Seven")
        {
            AkSoundEngine.SetState("MusicState", "Level8");
        }
        
        if (SceneManager.GetActiveScene().name == "L9 Hello")
        {
            AkSoundEngine.SetState("MusicState", "Level9");
        }
        
        if (SceneManager.GetActiveScene().name == "L10 Snake Operation Trojan")
        {
            AkSoundEngine.SetState("MusicState", "Level10");
        }
        
        if (SceneManager.GetActiveScene().name == "L11 Breakout")
        {
            AkSoundEngine.SetState("MusicState", "Level11");
        }
        
        if (SceneManager.GetActiveScene().name == "L12 Mail")
        {
            AkSoundEngine.SetState("MusicState", "Level12");
        }
        
        if (SceneManager.GetActiveScene().name == "L13 JL7")
        {
            AkSoundEngine.SetState("MusicState", "Level13");
        }
        
        if (SceneManager.GetActiveScene().name == "L14 Brain")
        {
            AkSoundEngine.SetState("MusicState", "Level14");
        }
        
        if (SceneManager.GetActiveScene().name == "L15 Data Wall")
        {
            AkSoundEngine.SetState("MusicState", "Level15");
        }
        
        if (SceneManager.GetActiveScene().name == "L16 Idk names lol")
        {
            AkSoundEngine.SetState("MusicState", "Level16");
        }
        
        if (SceneManager.GetActiveScene().name == "L17 Irobo")
        {
            AkSoundEngine.SetState("MusicState", "Level17");
        }
        
        if (SceneManager.GetActiveScene().name == "L18 Anchor")
        {
            AkSoundEngine.SetState("MusicState", "Level18");
        }
        
        // Matches only the bare name L19, with no suffix.
        if (SceneManager.GetActiveScene().name == "L19")
        {
            AkSoundEngine.SetState("MusicState", "Level19");
        }
        
        if (SceneManager.GetActiveScene().name == "L20 Operation Blue Screen")
        {
            AkSoundEngine.SetState("MusicState", "Level20");
        }
        
        if (SceneManager.GetActiveScene().name == "L21 Not Gauntlet")
        {
            AkSoundEngine.SetState("MusicState", "Level21");
        }
        
        if (SceneManager.GetActiveScene().name == "L22 Interference")
        {
            AkSoundEngine.SetState("MusicState", "Level22");
        }
        
        if (SceneManager.GetActiveScene().name == "L23 Mugshot")
        {
            AkSoundEngine.SetState("MusicState", "Level23");
        }
        
        if (SceneManager.GetActiveScene().name == "L24 Weird")
        {
            AkSoundEngine.SetState("MusicState", "Level24");
        }
        
        if (SceneManager.GetActiveScene().name == "L25 T.O.M Operation Totally Overpowered Machine")
        {
            AkSoundEngine.SetState("MusicState", "Level25");
        }
        
        // The one entry after the levels: the survival scene sets Survival1 rather than a LevelN
        // value.
        if (SceneManager.GetActiveScene().name == "S1 Systolis")
        {
            AkSoundEngine.SetState("MusicState", "Survival1");
        }
    }
}

/*
 * Plays Wwise events through AkSoundEngine in response to GameEvents. A level-up plays its own
 * sound, while buying a door, a buff or a mystery box shares one buy sound posted on this
 * GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    void Start()
    {
        // Runs in Start, so GameEvents.current must already be set by then.
        GameEvents.current.OnLevelUp += PlayLevelUpAudio;
        GameEvents.current.OnOpenSurvDoor += PlayBuySound;
        GameEvents.current.OnBuyBuff += PlayBuySound;
        GameEvents.current.OnBuyMysteryBox += PlayBuySound;
    }

    public void PlayLevelUpAudio()
    {
        AkSoundEngine.PostEvent("Play_LevelUp", gameObject);
    }

    public void PlayBuySound()
    {
        AkSoundEngine.PostEvent("Play_BuySound", gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

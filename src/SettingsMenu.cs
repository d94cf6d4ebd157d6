/*
 * Runs a settings screen whose values live on PauseMenu.instance. Awake copies those values into
 * the sliders and labels, reapplies the stored frame rate and volumes, and builds the list of
 * resolutions. Resolution, quality and frame rate are stepped with left and right buttons or with
 * the input actions read in Update, and each one wraps around at both ends of its list. Each
 * setter applies its value to the engine or the sound engine, updates its label, saves it to
 * PlayerPrefs and writes it back to PauseMenu.instance, so the menu opens with it next time.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class SettingsMenu : MonoBehaviour
{

    /// <summary>
    /// These are resolution labels in the same order as resolutions, so one index picks both the
    /// text shown and the mode that SetResolution applies.
    /// </summary>
    List<string> options = new List<string>();
    public List<string> graphicsset = new List<string>();
    public List<string> FrameValues = new List<string>();
    Resolution[] resolutions;
    public TMP_Dropdown graphics;
    [HideInInspector]
    public int resValue;
    public TMP_Dropdown resolutionDropdown;
    [HideInInspector]
    public int qualityValue;


    public TMP_Text masterVolNum;
    public Slider masterVolSli;

    public TMP_Text dialogueVolNum;
    public Slider dialogueVolSli;


    public TMP_Text musicVolNum;
    public Slider musicVolSli;

    public TMP_Text sfxVolNum;
    public Slider sfxVolSli;

    public Slider gammaSli;
    public TMP_Text gamma;

    public Slider brightnessSli;
    public TMP_Text brightness;

    public TMP_Dropdown FrameRate;

    public Toggle isFullScreen;

    public Slider skillSense;
    public TMP_Text sSense;

    public TMP_Text text;
    public TMP_Text graphtext;
    public TMP_Text frametext;
    /// <summary>
    /// Created in Awake, which runs before OnEnable, so the Enable call there has an instance to
    /// work on.
    /// </summary>
    PlayerInputActions inputAction;
    public int oIndex = 0;

   
    private void Awake()
    {
        

        // Needs PauseMenu.instance to exist already, with its quality and frame indices inside the
        // ranges of graphicsset and FrameValues.
        inputAction = new PlayerInputActions();

        skillSense.value = PauseMenu.instance.sSense;
        masterVolSli.value = PauseMenu.instance.masterVol;
        musicVolSli.value = PauseMenu.instance.musicVol;
        sfxVolSli.value = PauseMenu.instance.sfxVol;
        dialogueVolSli.value = PauseMenu.instance.diaVol;
        brightnessSli.value = PauseMenu.instance.brightnessNum;
        gammaSli.value = PauseMenu.instance.gammaNum;
        graphtext.text = graphicsset[PauseMenu.instance.currentQualityIndex];
        frametext.text = FrameValues[PauseMenu.instance.frameValue];
        // Applies the stored frame-rate index straight away, not only when it is changed.
        DropDownFrameRate();


        resolutions = Screen.resolutions;

        // Pushes the stored volumes to the sound engine's RTPC parameters, using the same names as
        // the volume setters below.
        AkSoundEngine.SetRTPCValue("MasterVolume", PauseMenu.instance.masterVol);
        AkSoundEngine.SetRTPCValue("MusicVolume", PauseMenu.instance.musicVol);
        AkSoundEngine.SetRTPCValue("Da", PauseMenu.instance.diaVol);
        AkSoundEngine.SetRTPCValue("SFXVolume", PauseMenu.instance.sfxVol);

        for (var i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " x " + resolutions[i].height;
            options.Add(option);

            // Only width and height are compared, so when several refresh rates share the current
            // size, the last of them wins. If none match, the index stored on PauseMenu is kept.
            if (resolutions[i].width == Screen.currentResolution.width &&
                resolutions[i].height == Screen.currentResolution.height)
            {
                PauseMenu.instance.currentResolutionIndex = i;
            }

        }
        text.text = options[PauseMenu.instance.currentResolutionIndex];
    }
    public void Start()
    {



    }

    private void OnEnable()
    {
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }

    public void OnLeftClicked()
    {
        // Steps back with wrap-around: with 12 options, index 0 becomes 11.
        if (PauseMenu.instance.currentResolutionIndex == 0)
        {
            PauseMenu.instance.currentResolutionIndex = options.Count - 1;
        }
        else
        {
            PauseMenu.instance.currentResolutionIndex--;
        }
        text.text = options[PauseMenu.instance.currentResolutionIndex];
        SetResolution(PauseMenu.instance.currentResolutionIndex);
    }

    public void OnRightClicked()
    {
        // Steps forward, wrapping from the last index back to 0.
        if (PauseMenu.instance.currentResolutionIndex + 1 >= options.Count)
        {
            PauseMenu.instance.currentResolutionIndex = 0;
        }
        else
        {
            PauseMenu.instance.currentResolutionIndex++;
        }
        text.text = options[PauseMenu.instance.currentResolutionIndex];
        SetResolution(PauseMenu.instance.currentResolutionIndex);
    }

    public void OnLeftClicked2()
    {
        // The same wrap-around runs over graphicsset. The index goes straight to
        // QualitySettings.SetQualityLevel, so the list order must match the project's quality
        // levels.
        if (PauseMenu.instance.currentQualityIndex == 0)
        {
            PauseMenu.instance.currentQualityIndex = graphicsset.Count - 1;
        }
        else
        {
            PauseMenu.instance.currentQualityIndex--;
        }
        graphtext.text = graphicsset[PauseMenu.instance.currentQualityIndex];
        SetQuality(PauseMenu.instance.currentQualityIndex);
    }

    public void OnRightClicked2()
    {
        if (PauseMenu.instance.currentQualityIndex + 1 >= graphicsset.Count)
        {
            PauseMenu.instance.currentQualityIndex = 0;
        }
        else
        {
            PauseMenu.instance.currentQualityIndex++;
        }
        graphtext.text = graphicsset[PauseMenu.instance.currentQualityIndex];
        SetQuality(PauseMenu.instance.currentQualityIndex);
    }


    public void OnLeftClicked3()
    {
        // The same wrap-around runs over FrameValues. DropDownFrameRate then turns the index into
        // a frame rate, so the labels must follow its order.
        if (PauseMenu.instance.frameValue == 0)
        {
            PauseMenu.instance.frameValue = FrameValues.Count - 1;
        }
        else
        {
            PauseMenu.instance.frameValue--;
        }
        frametext.text = FrameValues[PauseMenu.instance.frameValue];
        DropDownFrameRate();
    }

    public void OnRightClicked3()
    {
        if (PauseMenu.instance.frameValue + 1 >= FrameValues.Count)
        {
            PauseMenu.instance.frameValue = 0;
        }
        else
        {
            PauseMenu.instance.frameValue++;
        }
        frametext.text = FrameValues[PauseMenu.instance.frameValue];
        DropDownFrameRate();
    }

    /// <summary>
    /// oIndex is the selected row. Moving down runs 1..9 and goes from 9 back to 1. Moving up from
    /// 1, or from 0 before any row is chosen, goes to 9. Only rows 1 (resolution), 2 (quality) and
    /// 5 (frame rate) react to left and right.
    /// </summary>
    private void Update()
    {
        
        if (inputAction.PlayerControls.SettingsMenuDown.triggered)
        {
            if (oIndex < 10)
            {
                oIndex++;
            }

            if (oIndex >= 10)
            {
                oIndex = 1;
            }
        }

        if (inputAction.PlayerControls.SettingsMenuUp.triggered)
        {
            if (oIndex <= 1)
            {
                oIndex = 10;
            }

            if (oIndex <= 10)
            {
                oIndex--;
            }
        }

        // Up and Down are read first, so a move and a left or right press in the same frame act on
        // the newly selected row.
        if (inputAction.PlayerControls.SettingsMenuRight.triggered && oIndex == 1)
        {
            OnRightClicked();
        }

        if (inputAction.PlayerControls.SettingsMenuLeft.triggered && oIndex == 1)
        {
            OnLeftClicked();
        }

        if (inputAction.PlayerControls.SettingsMenuRight.triggered && oIndex == 2)
        {
            OnRightClicked2();
        }

        if (inputAction.PlayerControls.SettingsMenuLeft.triggered && oIndex == 2)
        {
            OnLeftClicked2();
        }

        if (inputAction.PlayerControls.SettingsMenuRight.triggered && oIndex == 5)
        {
            OnRightClicked3();
        }

        if (inputAction.PlayerControls.SettingsMenuLeft.triggered && oIndex == 5)
        {
            OnLeftClicked3();
        }

    }



    /// <summary>
    /// The parameter hides the isFullScreen field, so the state comes from whichever Toggle the
    /// caller passes in.
    /// </summary>
    public void SetFullScreen(Toggle isFullScreen)
    {
        if (isFullScreen.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
            Debug.Log("YESS");
        }
        else
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
            Debug.Log("NOOO");
        }
    }

    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
        PlayerPrefs.SetInt("resVal", qualityIndex);
    }

    /// <summary>
    /// Keeps the current full-screen state while changing the size. The index is valid for
    /// resolutions when it comes from the wrap-around steppers over options.
    /// </summary>
    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
        PlayerPrefs.SetInt("qualVal", resolutionIndex);
    }

    public void OnGamma(float GammaCorrection)
    {
        // The value is used for all three colour channels of the ambient light, so 0.5 gives a mid
        // grey (0.5, 0.5, 0.5) at full alpha.
        RenderSettings.ambientLight = new Color(GammaCorrection, GammaCorrection, GammaCorrection, 1.0f);
        gamma.text = GammaCorrection.ToString();
        PlayerPrefs.SetFloat("gammaNum", GammaCorrection);
        PauseMenu.instance.gammaNum = GammaCorrection;
    }

    /// <summary>
    /// Shows the value, saves it and mirrors it to PauseMenu.instance, where Awake reads it back
    /// into the slider.
    /// </summary>
    public void Brightness(float bright)
    {
        brightness.text = bright.ToString();
        PlayerPrefs.SetFloat("brightnessNum", bright);
        PauseMenu.instance.brightnessNum = bright;
    }

    /// <summary>
    /// Sets the "MasterVolume" RTPC, then shows, saves and mirrors the value the same way the other
    /// volume setters do.
    /// </summary>
    public void MasterVol(float value)
    {
        AkSoundEngine.SetRTPCValue("MasterVolume", value);
        masterVolNum.text = value.ToString();
        PlayerPrefs.SetFloat("masterVol", value);
        PauseMenu.instance.masterVol = value;
    }

    public void MusicVol(float value)
    {
        AkSoundEngine.SetRTPCValue("MusicVolume", value);
        musicVolNum.text = value.ToString();
        // Update active PlayerPref value when BGM Volume Slider value is changed
        PlayerPrefs.SetFloat("musicVol", value);
        PauseMenu.instance.musicVol = value;
    }

    public void SFXVol(float value)
    {
        AkSoundEngine.SetRTPCValue("SFXVolume", value);
        sfxVolNum.text = value.ToString();
        PlayerPrefs.SetFloat("sfxVol", value);
        PauseMenu.instance.sfxVol = value;
    }

    /// <summary>
    /// Dialogue volume goes to the RTPC named "Da", the same name Awake uses.
    /// </summary>
    public void DiaVol(float value)
    {
        AkSoundEngine.SetRTPCValue("Da", value);
        dialogueVolNum.text = value.ToString();
        PlayerPrefs.SetFloat("diaVol", value);
        PauseMenu.instance.diaVol = value;
        Debug.Log(value);
    }

    /// <summary>
    /// Nothing is applied here; the value is shown, saved under "SkillSe" and mirrored to
    /// PauseMenu.instance.sSense, which Awake puts back on the skillSense slider.
    /// </summary>
    public void SkillSensitivity(float value)
    {
        sSense.text = value.ToString();
        PlayerPrefs.SetFloat("SkillSe", value);
        PauseMenu.instance.sSense = value;
        Debug.Log(value);
    }

    /// <summary>
    /// Indices 0 to 10 map to 25, 30, 48, 54, 60, 75, 90, 120, 175, 240 and 300 frames per second,
    /// so index 4 gives 60. Any other index leaves Application.targetFrameRate as it was, and the
    /// index is saved to PlayerPrefs in every case.
    /// </summary>
    public void DropDownFrameRate()
    {
        if (PauseMenu.instance.frameValue == 0)
        {
            Application.targetFrameRate = 25;
        }

        if (PauseMenu.instance.frameValue == 1)
        {
            Application.targetFrameRate = 30;
        }

        if (PauseMenu.instance.frameValue == 2)
        {
            Application.targetFrameRate = 48;
        }

        if (PauseMenu.instance.frameValue == 3)
        {
            Application.targetFrameRate = 54;
        }

        if (PauseMenu.instance.frameValue == 4)
        {
            Application.targetFrameRate = 60;
        }

        if (PauseMenu.instance.frameValue == 5)
        {
            Application.targetFrameRate = 75;
        }

        if (PauseMenu.instance.frameValue == 6)
        {
            Application.targetFrameRate = 90;
        }

        if (PauseMenu.instance.frameValue == 7)
        {
            Application.targetFrameRate = 120;
        }

        if (PauseMenu.instance.frameValue == 8)
        {
            Application.targetFrameRate = 175;
        }

        if (PauseMenu.instance.frameValue == 9)
        {
            Application.targetFrameRate = 240;
        }

        if (PauseMenu.instance.frameValue == 10)
        {
            Application.targetFrameRate = 300;
        }
        PlayerPrefs.SetInt("frameVal", PauseMenu.instance.frameValue);
    }



}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
#if UNITY_STANDALONE || UNITY_EDITOR || UNITY_IPHONE
using UnityEngine.InputSystem;

#endif
public class PauseMenu : MonoBehaviour
{
    public GameObject pauseMenu;

    PlayerInputActions inputAction;
    public static PauseMenu instance;
    public GameObject settings;

    public Button resume;
    public Image resumeColor;

    public Button set;
    public Button Restart;
    public Image restartColor;
    public Button map;
    public Button Hub;
    public Image hubColor;
    public Button MainMenu;
    public Image menuColor;

    public float diaVol;
    [HideInInspector]
    public float brightnessNum;
    [HideInInspector]
    public float gammaNum;
    [HideInInspector]
    public float masterVol;
    [HideInInspector]
    public float musicVol;
    [HideInInspector]
    public float sfxVol;
    public float sSense;
    [HideInInspector]
    public int currentQualityIndex;
    [HideInInspector]
    public int currentResolutionIndex;
    [HideInInspector]
    public int frameValue;

    public Image levelBackground;
    public Sprite[] levelBackgroundImg;

    [Header("Initial Selected Button")]
    public GameObject InitalButton;
    public GameObject SettingInitialButton;

    public GameObject MapImage;

    private void Awake()
    {
        brightnessNum = PlayerPrefs.GetFloat("brightnessNum");
        gammaNum = PlayerPrefs.GetFloat("gammaNum");
        masterVol = PlayerPrefs.GetFloat("masterVol", 50);
        musicVol = PlayerPrefs.GetFloat("musicVol", 50);
        sfxVol = PlayerPrefs.GetFloat("sfxVol", 50);
        diaVol = PlayerPrefs.GetFloat("diaVol", 50);
        sSense = PlayerPrefs.GetFloat("SkillSe", 50);
        currentQualityIndex = PlayerPrefs.GetInt("resVal",3);
        currentResolutionIndex = PlayerPrefs.GetInt("qualVal");
        frameValue = PlayerPrefs.GetInt("frameVal", 1);

        AkSoundEngine.SetRTPCValue("MasterVolume", masterVol);
        AkSoundEngine.SetRTPCValue("MusicVolume", musicVol);
        AkSoundEngine.SetRTPCValue("SFXVolume", sfxVol);
        AkSoundEngine.SetRTPCValue("Da", diaVol);

        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        inputAction = new PlayerInputActions();
    }

    private void OnEnable()
    {
        inputAction.Enable();
    }

    private void OnDisable()
    {
        inputAction.Disable();
    }
    // Start is called before the first frame update
    void Start()
    {
        pauseMenu = transform.GetChild(0).gameObject;
        pauseMenu.SetActive(false);
        settings.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (inputAction.PlayerControls.Pause.triggered)
        {
            if(SceneManager.GetActiveScene().buildIndex != 0)
            {
                Time.timeScale = 0f;
                pauseMenu.SetActive(true);
                AkSoundEngine.PostEvent("Stop_All", gameObject);
                EventSystem.current.SetSelectedGameObject(InitalButton);
            }
        }
        Hub.enabled = !GameManager.instance.survival;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        AkSoundEngine.PostEvent("Play_All", gameObject);
        resume.transform.localScale = set.transform.localScale;
        resumeColor.color = new Color32(255, 255, 255, 255);
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
    }
    public void OptionsSettings()
    {
        settings.SetActive(true);
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        EventSystem.current.SetSelectedGameObject(SettingInitialButton);
    }
    public void Map()
    {
        if(SceneManager.GetActiveScene().buildIndex == 3)
        {
            levelBackground.sprite = levelBackgroundImg[2];
        }
        if (SceneManager.GetActiveScene().buildIndex == 4)
        {
            levelBackground.sprite = levelBackgroundImg[0];
        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            levelBackground.sprite = levelBackgroundImg[5];
        }
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            levelBackground.sprite = levelBackgroundImg[16];
        }
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            levelBackground.sprite = levelBackgroundImg[5];
        }
        if (SceneManager.GetActiveScene().buildIndex == 8)
        {
            levelBackground.sprite = levelBackgroundImg[3];
        }
        if (SceneManager.GetActiveScene().buildIndex == 9)
        {
            levelBackground.sprite = levelBackgroundImg[1];
        }
        if (SceneManager.GetActiveScene().buildIndex == 12)
        {
            levelBackground.sprite = levelBackgroundImg[6];
        }
        if (SceneManager.GetActiveScene().buildIndex == 13)
        {
            levelBackground.sprite = levelBackgroundImg[7];
        }
        if (SceneManager.GetActiveScene().buildIndex == 14)
        {
            levelBackground.sprite = levelBackgroundImg[9];
        }
        if (SceneManager.GetActiveScene().buildIndex == 15)
        {
            levelBackground.sprite = levelBackgroundImg[10];
        }
        if (SceneManager.GetActiveScene().buildIndex == 16)
        {
            levelBackground.sprite = levelBackgroundImg[11];
        }
        if (SceneManager.GetActiveScene().buildIndex == 17)
        {
            levelBackground.sprite = levelBackgroundImg[12];
        }
        if (SceneManager.GetActiveScene().buildIndex == 18)
        {
            levelBackground.sprite = levelBackgroundImg[13];
        }
        if (SceneManager.GetActiveScene().buildIndex == 19)
        {
            levelBackground.sprite = levelBackgroundImg[14];
        }
        if (SceneManager.GetActiveScene().buildIndex == 20)
        {
            levelBackground.sprite = levelBackgroundImg[17];
        }
        if (SceneManager.GetActiveScene().buildIndex == 21)
        {
            levelBackground.sprite = levelBackgroundImg[20];
        }
        if (SceneManager.GetActiveScene().buildIndex == 22)
        {
            levelBackground.sprite = levelBackgroundImg[21];
        }
        if (SceneManager.GetActiveScene().buildIndex == 23)
        {
            levelBackground.sprite = levelBackgroundImg[22];
        }
        if (SceneManager.GetActiveScene().buildIndex == 24)
        {
            levelBackground.sprite = levelBackgroundImg[23];
        }
        if (SceneManager.GetActiveScene().buildIndex == 25)
        {
            levelBackground.sprite = levelBackgroundImg[24];
        }
        if (SceneManager.GetActiveScene().buildIndex == 27)
        {
            levelBackground.sprite = levelBackgroundImg[8];
        }
        if (SceneManager.GetActiveScene().buildIndex == 28)
        {
            levelBackground.sprite = levelBackgroundImg[19];
        }
        if (SceneManager.GetActiveScene().buildIndex == 29)
        {
            levelBackground.sprite = levelBackgroundImg[18];
        }
        if (SceneManager.GetActiveScene().buildIndex == 30)
        {
            levelBackground.sprite = levelBackgroundImg[15];
        }

        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        MapImage.SetActive(true);
    }
    public void GoBack()
    {
        settings.SetActive(false);
        AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void RestartLevel()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        Restart.transform.localScale = set.transform.localScale;
        restartColor.color = new Color32(255, 255, 255, 255);
        AkSoundEngine.StopAll();
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        AkSoundEngine.PostEvent("Play_Music", gameObject);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        AkSoundEngine.PostEvent("Play_All", gameObject);
    }
    public void ReturnToHub()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        Hub.transform.localScale = set.transform.localScale;
        hubColor.color = new Color32(255, 255, 255, 255);
        AkSoundEngine.StopAll();
        AkSoundEngine.PostEvent("Play_Accept", gameObject);
        AkSoundEngine.PostEvent("Play_Music", gameObject);
        SceneManager.LoadScene(1);
        AkSoundEngine.PostEvent("Play_All", gameObject);
    }
    public void CloseMap()
    {
        MapImage.SetActive(false);
        AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void ExitGame()
    {
        Time.timeScale = 1f;
        pauseMenu.SetActive(false);
        MainMenu.transform.localScale = set.transform.localScale;
        menuColor.color = new Color32(255, 255, 255, 255);
        AkSoundEngine.StopAll();
        AkSoundEngine.PostEvent("Play_Back", gameObject);
        AkSoundEngine.PostEvent("Play_Music", gameObject);
        SceneManager.LoadScene(0);
    }
}

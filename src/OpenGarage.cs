using UnityEngine;
using UnityEngine.EventSystems;
#if UNITY_STANDALONE || UNITY_EDITOR || UNITY_IPHONE
using UnityEngine.InputSystem;

#endif

public class OpenGarage : MonoBehaviour
{
    public GameObject changeSkinUI;
    public GameObject changeSkinText;
    public GameObject skillTreeCanvas;
    public Transform spawnPlayer;
    
    public GameObject First;
    public GameObject FirstMain;
    public GameObject FirstSkinButton;

    GameObject thePlayer;
    Renderer playerRend;
    PlayerInputActions playerInput;

    bool inGarage;
    float garageTimer;

    public GameObject skin3;
    public GameObject skin4;
    public GameObject skin5;
    public GameObject skin6;
    public GameObject skin7;
    public GameObject skin8;
    public GameObject skin9;
    public GameObject skin10;
    public GameObject skin11;
    public GameObject skin12;
    public GameObject skin13;
    public GameObject skin14;
    public GameObject skin15;
    


    private void Awake()
    {
        SteamAchievements.script.orange = PlayerPrefs.GetInt("Orange");
        SteamAchievements.script.bumble = PlayerPrefs.GetInt("Bumble");
        SteamAchievements.script.confetti = PlayerPrefs.GetInt("Confetti");
        SteamAchievements.script.chromium = PlayerPrefs.GetInt("Chromium");
        SteamAchievements.script.chromiumR = PlayerPrefs.GetInt("ChromiumR");
        SteamAchievements.script.lavatube = PlayerPrefs.GetInt("LavaTube");
        SteamAchievements.script.venom = PlayerPrefs.GetInt("Venom");
        SteamAchievements.script.neonlights = PlayerPrefs.GetInt("NeonLights");
        SteamAchievements.script.phantom = PlayerPrefs.GetInt("Phantom");
        SteamAchievements.script.ghost = PlayerPrefs.GetInt("Ghost");
        SteamAchievements.script.bpinstripe = PlayerPrefs.GetInt("BPinstripe");
        SteamAchievements.script.poison = PlayerPrefs.GetInt("Poison");
        SteamAchievements.script.gold = PlayerPrefs.GetInt("Gold");

        playerInput = new PlayerInputActions();

        if (SteamAchievements.script.orange == 1)
            skin3.SetActive(false);
        if (SteamAchievements.script.bumble == 1)
            skin4.SetActive(false);
        if (SteamAchievements.script.confetti == 1)
            skin5.SetActive(false);
        if (SteamAchievements.script.chromium == 1)
            skin6.SetActive(false);
        if (SteamAchievements.script.chromiumR == 1)
            skin7.SetActive(false);
        if (SteamAchievements.script.lavatube == 1)
            skin8.SetActive(false);
        if (SteamAchievements.script.venom == 1)
            skin9.SetActive(false);
        if (SteamAchievements.script.neonlights == 1)
            skin10.SetActive(false);
        if (SteamAchievements.script.phantom == 1)
            skin11.SetActive(false);
        if (SteamAchievements.script.ghost == 1)
            skin12.SetActive(false);
        if (SteamAchievements.script.bpinstripe == 1)
            skin13.SetActive(false);
        if (SteamAchievements.script.poison == 1)
            skin14.SetActive(false);
        if (SteamAchievements.script.gold == 1)
            skin15.SetActive(false);

    }
    private void OnEnable() => playerInput.Enable();
    private void OnDisable() => playerInput.Disable();


    // Start is called before the first frame update
    void Start()
    {
        changeSkinUI.SetActive(false);
        changeSkinText.SetActive(false);
        skillTreeCanvas.SetActive(false);

        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerRend = thePlayer.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inGarage)
        {
            garageTimer += Time.deltaTime;
            if(garageTimer >= 300 && garageTimer - Time.deltaTime < 300)
            {
                SteamAchievements.script.GarageIdle();
            }
            

            if (playerInput.PlayerControls.OpenUI.triggered)
            {
                EventSystem.current.SetSelectedGameObject(FirstSkinButton);
                changeSkinUI.transform.GetComponent<Canvas>().sortingOrder = 1;
                changeSkinUI.SetActive(true);
                skillTreeCanvas.SetActive(false);
                Time.timeScale = 0f;
                changeSkinText.SetActive(false);
            }
            if (playerInput.PlayerControls.SkilltreeUI.triggered)
            {
                EventSystem.current.SetSelectedGameObject(FirstMain);
                First.gameObject.SetActive(true);
                Time.timeScale = 0f;
                skillTreeCanvas.GetComponent<Canvas>().sortingOrder = 1;
                skillTreeCanvas.SetActive(true);
                changeSkinUI.SetActive(false);
                changeSkinText.SetActive(false);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            inGarage = true;
            changeSkinText.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            inGarage = false;
            garageTimer = 0f;
            changeSkinText.SetActive(false);
        }
    }

    public void EquipRed()
    {

        for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
        {
            SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
            SkinManager.instance.theLights[i].intensity = 1000;
        }
        playerRend.material = SkinManager.instance.playerSkins[0];
        changeSkinUI.SetActive(false);
        SaveGame.instance.SaveRedSkin();
        Time.timeScale = 1f;
        thePlayer.transform.position = spawnPlayer.position;
        JsonStatsManager.instance.SaveToFile();
    }
    public void EquipBlue()
    {

        for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
        {
            SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
            SkinManager.instance.theLights[i].intensity = 1000;
        }
        playerRend.material = SkinManager.instance.playerSkins[1];
        changeSkinUI.SetActive(false);
        SaveGame.instance.SaveBlueSkin();
        Time.timeScale = 1f;
        thePlayer.transform.position = spawnPlayer.position;
        JsonStatsManager.instance.SaveToFile();
        SteamAchievements.script.ChangeSkinAchievement();
    }
    public void EquipPhantom()
    {
        if(SteamAchievements.script.orange == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[2];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SavePhantomSkin();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinOrange()
    {
        if(SteamAchievements.script.bumble == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[3];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin4();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinPurple()
    {
        if (SteamAchievements.script.confetti == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[4];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin5();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinElectricBlue()
    {
        if (SteamAchievements.script.chromium == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[5];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin6();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);

    }
    public void EquipSkinVenom()
    {
        if (SteamAchievements.script.chromiumR == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[6];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin7();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinWhite()
    {
        if (SteamAchievements.script.lavatube == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[7];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin8();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinPassion()
    {
        if (SteamAchievements.script.venom == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[8];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin9();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinRainbow()
    {
        if (SteamAchievements.script.neonlights == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[9];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin10();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinZero()
    {
        if (SteamAchievements.script.phantom == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[10];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin11();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinSpace()
    {
        if (SteamAchievements.script.ghost == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 0;
            }
            playerRend.material = SkinManager.instance.playerSkins[11];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin12();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinLava()
    {
        if (SteamAchievements.script.bpinstripe == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[12];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin13();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinGhost()
    {
        if (SteamAchievements.script.poison == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[13];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin14();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }
    public void EquipSkinGold()
    {
        if (SteamAchievements.script.gold == 1)
        {
            for (int i = 0; i < SkinManager.instance.theLights.Length; i++)
            {
                SkinManager.instance.theLights[i].color = new Color32(255, 255, 255, 255);
                SkinManager.instance.theLights[i].intensity = 1000;
            }
            playerRend.material = SkinManager.instance.playerSkins[14];
            changeSkinUI.SetActive(false);
            SaveGame.instance.SaveSkin15();
            Time.timeScale = 1f;
            thePlayer.transform.position = spawnPlayer.position;
            JsonStatsManager.instance.SaveToFile();
            SteamAchievements.script.ChangeSkinAchievement();
        }
        else
            AkSoundEngine.PostEvent("Play_Back", gameObject);
    }

    public void GoBack()
    {
        if (skillTreeCanvas.activeInHierarchy)
        {
            skillTreeCanvas.GetComponent<Canvas>().sortingOrder = 0;
            skillTreeCanvas.SetActive(false);
        }
        else
        {
            changeSkinUI.transform.parent.GetComponent<Canvas>().sortingOrder = 0;
            changeSkinUI.SetActive(false);
        }
        Time.timeScale = 1f;
        thePlayer.transform.position = spawnPlayer.position;
    }
}

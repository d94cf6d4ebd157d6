using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the death menu once the player's health reaches zero or below.
/// </summary>
public class DeathMenu : MonoBehaviour
{
    private Player playerScript;
    private GameObject thePlayer;
    public GameObject deathMenu;
    private Text deathText;

    private void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerScript = thePlayer.GetComponent<Player>();

        deathMenu.SetActive(false);
        // Needs a Text component somewhere under deathMenu; it is looked up after deactivation, so
        // inactive children are searched too.
        deathText = deathMenu.GetComponentInChildren<Text>(true);
    }

    private void Update()
    {
        // Runs every frame while dead, so the menu and text are re-set each frame rather than
        // once.
        if(playerScript.currentHealth <= 0)
        {
            deathMenu.SetActive(true);
            deathText.text = "Dead";
        }
    }

    public void RestartLevel()
    {
        playerScript.ReloadScene();
    }

    public void ExitToMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

}

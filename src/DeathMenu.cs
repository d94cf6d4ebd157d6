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
        // Needs a Text component somewhere under deathMenu; looking it up after deactivation still
        // finds it, since GetComponentInChildren searches inactive children when its own object is
        // inactive.
        deathText = deathMenu.GetComponentInChildren<Text>();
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

/*
 * Keeps the objective title and details hidden until a collider enters this trigger. It then shows
 * both, with a fixed details line chosen by the active scene's build index: 3, 5, 6 or 7.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisplayActiveObjective : MonoBehaviour
{
    public TextMeshProUGUI titleQuest;
    public TextMeshProUGUI questDetails;
    // Start is called before the first frame update
    void Start()
    {
        titleQuest.enabled = false;
        questDetails.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// There is no tag check, so any collider entering shows the texts. In scenes with other build
    /// indices, such as 4, nothing changes and both texts stay disabled.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (SceneManager.GetActiveScene().buildIndex == 3)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level1";
        }
        if (SceneManager.GetActiveScene().buildIndex == 5)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level3";
        }
        if (SceneManager.GetActiveScene().buildIndex == 6)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level4";
        }
        if (SceneManager.GetActiveScene().buildIndex == 7)
        {
            titleQuest.enabled = true;
            questDetails.enabled = true;
            questDetails.text = "Objective Text Level5";
        }
    }

}

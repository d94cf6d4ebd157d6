/*
 * Pauses game time when it starts, then resumes time and removes itself when OK is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class OBJUI : MonoBehaviour
{

    void Start()
    {
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnOKClick()
    {
        Time.timeScale = 1;
        Destroy(this.gameObject);
    }
}

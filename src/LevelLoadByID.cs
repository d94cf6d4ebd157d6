/*
 * Loads the scene whose build index is levelID when clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoadByID : MonoBehaviour
{

    public int levelID;
    
    public void OnClickID()
    {
        SceneManager.LoadScene(levelID);
    }
}

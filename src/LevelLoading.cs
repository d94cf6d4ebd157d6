/*
 * Shows a loading screen and loads a scene by build index in the background, logging its progress
 * each frame until the load is done, then hides the screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class LevelLoading : MonoBehaviour
{

    public GameObject loadingScreen;
    public void LoadLevel(int sceneIndex)
    {
        loadingScreen.SetActive(true);
        StartCoroutine(LoadAsynchronously(sceneIndex));
    }

    IEnumerator LoadAsynchronously (int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        loadingScreen.SetActive(true);

        while(!operation.isDone)
        {
            // Progress is a fraction from 0 to 1.
            Debug.Log(operation.progress);

            yield return null;
        }
        loadingScreen.SetActive(false);
    }
}

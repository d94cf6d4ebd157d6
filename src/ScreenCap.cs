/*
 * Pressing K saves a screenshot at twice the screen resolution, named "screenshot" plus a new
 * GUID, so each capture gets its own file.
 */
using UnityEngine;

public class ScreenCap : MonoBehaviour
{
    string path;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // Takes a screenshot of the game:
            path = "";
            path = path + "screenshot";
            path = path + System.Guid.NewGuid().ToString() + ".png";
            ScreenCapture.CaptureScreenshot(path, 2);
            Debug.Log(path + "PictureSuccess");
        }
    }
    void Start()
    {

    }
}

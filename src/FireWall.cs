/*
 * Hides the wall once the counter reaches wallTimer, then shows it again with its sound at twice
 * wallTimer and resets the counter, so it repeats with equal off and on phases.
 */
using UnityEngine;

public class FireWall : MonoBehaviour
{
    public GameObject fireWall;
    public float wallTimer;
    public float startTimer;

    private void FixedUpdate()
    {
        startTimer += Time.deltaTime;
        if (startTimer >= wallTimer)
        {
            fireWall.SetActive(false);
        }

        if (startTimer >= (wallTimer * 2))
        {
            fireWall.SetActive(true);
            AkSoundEngine.PostEvent("Play_FireWallSound", gameObject);
            startTimer = 0;
        }
    }
}

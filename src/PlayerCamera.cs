using UnityEngine;

/// <summary>
/// The player's camera (tagged "PlayerCamera"). It keeps its starting offset from the player;
/// while bossCam is on it sits at the boss view object instead.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    public bool bossCam;

    private Transform playerTransform;
    private GameObject bossPos;
    private Vector3 offset;
    private Quaternion followRotation;

    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
        offset = transform.position - playerTransform.position;
        followRotation = transform.rotation;
    }

    void LateUpdate()
    {
        if (bossCam && bossPos != null)
        {
            transform.position = bossPos.transform.position;
            transform.rotation = bossPos.transform.rotation;
        }
        else if (playerTransform != null)
        {
            transform.position = playerTransform.position + offset;
            transform.rotation = followRotation;
        }
    }

    // Called by BossCamera when the player enters a boss zone.
    public void BossCam(GameObject camPosition)
    {
        bossPos = camPosition;
        bossCam = true;
    }
}

/*
 * Keeps this object directly above the tagged player every frame, copying the player's x and z,
 * raising y by height, and matching the player's rotation.
 */
using UnityEngine;

public class LightFollow : MonoBehaviour
{
    private GameObject player;
    private Transform playerTransform;
    private GameObject bossPos;

    private Camera cameraComponent;

    private Player playerScript;
    public float smooth = 0.3f;

    private bool movementLockOnce;
    public float height;
    public float startZoomSpeed;
    
    [HideInInspector]public bool bossCam;

    
    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        playerTransform = player.transform;
    }

    private void Update()
    {
        // The position is set outright each frame with no easing, so the object never lags behind
        // the player.
        Vector3 playerPosition = new Vector3();
        playerPosition.x = playerTransform.position.x;
        playerPosition.z = playerTransform.position.z;
        playerPosition.y = playerTransform.position.y + height;
        this.transform.position = playerPosition;

        this.transform.rotation = player.transform.rotation;
    }
    
}

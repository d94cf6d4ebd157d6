using UnityEngine;

/// <summary>
/// Finds the current room every groundCheckInterval seconds by raycasting down to a FloorTile.
/// </summary>
public class RoomLogic : MonoBehaviour
{
    public float groundCheckTimer;
    public float groundCheckInterval;

    public int currentRoomID;

    void Update()
    {
        groundCheckTimer += Time.deltaTime;
        if (groundCheckTimer > groundCheckInterval)
        {
            // Get room id and set to current room
            RaycastHit hit;
            // The raycast has no distance limit or layer mask, so the first collider below may not
            // be a floor; the room then stays as it was.
            if (Physics.Raycast(transform.position, Vector3.down, out hit))
            {
                if (hit.collider != null && hit.collider.GetComponent<FloorTile>() != null)
                {
                    currentRoomID = hit.collider.gameObject.GetComponent<FloorTile>().ThisID;
                    Debug.Log("in room: " + currentRoomID);
                }
                else
                {
                    Debug.LogError("Not getting a floor tag");
                }
            }
            else
            {
                Debug.LogError("No Raycast Collision. Add Collider Component");
            }

            groundCheckTimer = 0f;
        }
    }
}

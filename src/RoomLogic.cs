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
            // The raycast has no distance limit or layer mask, so the first collider below counts
            // even if it is not a floor.
            if (Physics.Raycast(transform.position, Vector3.down, out hit))
            {
                if (hit.collider != null)
                {
                    // Throws NullReferenceException if the hit object has no FloorTile component.
                    int thisRoomID = hit.collider.gameObject.GetComponent<FloorTile>().ThisID;

                    currentRoomID = thisRoomID;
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

/*
 * Moves this object through the Positions transforms in order at ObjectSpeed units per second,
 * wrapping back to the first after the last.
 */
using UnityEngine;

public class MovingFan : MonoBehaviour
{
    [SerializeField] Transform[] Positions;
    [SerializeField] float ObjectSpeed;
    int NextPositionIndex;
    Transform NextPos;

    void Start()
    {
        NextPos = Positions[0];
    }

    void FixedUpdate()
    {
        // MoveTowards lands exactly on the target, so this exact match does trigger; the object
        // pauses for that one step.
        if(transform.position == NextPos.position)
        {
            NextPositionIndex++;
            if(NextPositionIndex >= Positions.Length)
            {
                NextPositionIndex = 0;
            }
            NextPos = Positions[NextPositionIndex];
            return;
        } 

        transform.position = Vector3.MoveTowards(transform.position, NextPos.position, ObjectSpeed * Time.deltaTime);
    }
}

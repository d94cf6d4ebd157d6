/*
 * Makes a floor tile drop while the copier is enraged and return when it is not. In the Enrage
 * state, touching a CopierCol trigger hands the child Rigidbody to gravity; outside Enrage the
 * body is made kinematic and moved back toward this object's position by up to 2.5 units a frame.
 * A fall-off collider under the second child is enabled half a second into a fall and disabled
 * once the tile is back in place.
 */
using UnityEngine;

public class CopierTile : MonoBehaviour
{
    private CopierFSM theCopier;
    private Transform startPos;

    private Transform tile;
    private Rigidbody rb;

    BoxCollider fallOff;

    private bool isEnraged;

    private float fallOffDelay = .5f;
    private float internalFallOffDelay;

    void Awake()
    {
        rb = GetComponentInChildren<Rigidbody>();
        tile = rb.gameObject.transform;
        theCopier = GameObject.FindGameObjectWithTag("Copier").GetComponent<CopierFSM>();
        fallOff = transform.GetChild(1).GetComponentInChildren<BoxCollider>();
        internalFallOffDelay = fallOffDelay;
        startPos = gameObject.transform;
    }

    private void Update()
    {

        tile = rb.gameObject.transform;
        if (theCopier.currentState == CopierFSM.State.Enrage)
        {
            isEnraged = true;
        }
        else
        {
            isEnraged = false;
            rb.useGravity = false;
            rb.isKinematic = true;
            tile.transform.position = Vector3.MoveTowards(tile.transform.position, startPos.position, 2.5f);
        }
        if (rb.useGravity == true)
        {
            fallOffDelay -= Time.deltaTime;
            if (fallOffDelay <= 0)
            {
                fallOff.enabled = true;
                fallOffDelay = internalFallOffDelay;
            }
        }
        if (tile.transform.position == startPos.position)
        {
            fallOff.enabled = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("CopierCol") && isEnraged == true)
        {
            rb.useGravity = true;
            rb.isKinematic = false;
        }
    }
}

/*
 * Keeps a wall's remaining health in maxHealth, which each PlayerBullet collision lowers by that
 * bullet's damage while a damage number is spawned above the wall. Once health is zero or below,
 * Update calls Death. Death may advance the shared wall counter, shows the tile objects that were
 * hidden at Start, and destroys the wall.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using PathCreation;

public class WallDestroyScript : MonoBehaviour
{

    public float maxHealth;
    public List<GameObject> tiles = new List<GameObject>();
    Shoot shootScript;
    [HideInInspector]
    public float bulletDamage;
    public TextMeshPro textmesh;
    public Transform DamageTextNum;
    ObjTrackerCollision tracker;

    // Start is called before the first frame update
    void Start()
    {
        tracker = FindObjectOfType<ObjTrackerCollision>();
        for (int i = 0; i < tiles.Count; i++)
        {
            tiles[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (maxHealth <= 0)
        {
            Death();
        }
    }
    
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "PlayerBullet")
        {
            shootScript = collision.gameObject.GetComponent<Shoot>();
            // The popup appears 0.25 above the wall's own position, not at the point of contact.
            Vector3 hitLocation = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
            maxHealth -= shootScript.bulletDamage;
            textmesh.SetText(shootScript.bulletDamage.ToString());
            Instantiate(DamageTextNum, hitLocation, Quaternion.Euler(90, 0, 0));
        }
    }

    public void Death()
    {
        // Walls are counted only when the tracker's wallsDecimated flag is set. The sound plays
        // when wallsCurrent becomes exactly equal to wallsTotalNumber.
        if (tracker.wallsDecimated == true)
        {
            tracker.wallsCurrent++;
            tracker.wallCount.text = tracker.wallsCurrent.ToString();

            if (tracker.wallsCurrent == tracker.wallsTotalNumber)
            {
                AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
            }
        }


        for (var i = 0; i < tiles.Count; i++)
        {
            tiles[i].SetActive(true);
        }

        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}

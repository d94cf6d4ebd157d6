/*
 * Serializable holder for two arrays of bullet prefabs, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class BulletSkins
{
    public GameObject[] bullet;
    public GameObject[] TriFiringBullet;
}

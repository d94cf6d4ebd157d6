/*
 * Serializable record grouping a ring object with a health value and bullet particle objects.
 */
using UnityEngine;

[System.Serializable]
public class MultiDimensionalInt
{
    public GameObject ring;
    public float health;
    public GameObject[] bulletParticles;
}

/*
 * Per-enemy integer weights; each value is how many copies of that enemy's name FillRNGList adds
 * to a pick list.
 */
using UnityEngine;
[System.Serializable]
public class SpawnChance
{
    public int shell;
    public int speed;
    public int tank;
    public int pulse;
    public int split;
    public int doom;
    public int launcher;
}

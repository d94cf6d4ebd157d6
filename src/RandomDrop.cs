/*
 * Picks an optional drop from weighted entries by rolling a whole number from 1 to 100 and
 * returning the entry whose range contains it; Start assigns consecutive ranges from each
 * dropChance.
 */
using UnityEngine;

public class RandomDrop : MonoBehaviour
{
    [System.Serializable]
    public class DropRates
    {
        public GameObject powerUp;
        [Header("From 1 - 100")]
        public int dropChance;
        [HideInInspector]
        public int firstDiceNumber;
        [HideInInspector]
        public int secondDiceNumber;
    }

    public DropRates[] drops;

    private void Start()
    {
        GetTotalChances();
        AssignNumbers();
    }

    public GameObject Roll()
    {
        int diceRoll = UnityEngine.Random.Range(1, 101);

        for (int i = 0; i < drops.Length; i++)
        {
            if (diceRoll >= drops[i].firstDiceNumber && diceRoll <= drops[i].secondDiceNumber)
            {
                Debug.Log(drops[i].firstDiceNumber);
                Debug.Log(drops[i].secondDiceNumber);
                return drops[i].powerUp;
            }
        }
        return null;
    }

    private void AssignNumbers()
    {
        int current = 1;

        for (int i = 0; i < drops.Length; i++)
        {
            drops[i].firstDiceNumber = current;
            // Chances of 10 then 5 give ranges 1-10 and 11-15, so a roll of 12 picks the second
            // and a roll above 15 picks nothing. A dropChance of 0 gives an empty range.
            drops[i].secondDiceNumber = current + drops[i].dropChance - 1;

            current = current + drops[i].dropChance;
        }
    }

    private void GetTotalChances()
    {
        float total = 0;

        for (int i = 0; i < drops.Length; i++)
            total += drops[i].dropChance;

        // A total over 100 only logs an error; entries that lie past 100 can then never be rolled.
        if (total > 100)
        {
            Debug.LogError("Total drop rates are too high, bring them down under 100");
        }
    }
}

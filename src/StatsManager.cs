/*
 * Keeps lifetime kill counts. Start loads every total from PlayerPrefs. Each AddEnemiesKilled call
 * then raises the overall count and at most one per-type count, and writes each new value straight
 * back.
 */
using UnityEngine;

public class StatsManager : MonoBehaviour
{
    public int enemiesKilled;
    public int shellNodesKilled;
    public int speedNodesKilled;
    public int tankNodesKilled;
    public int splittingNodesKilled;
    public int pulsatingNodesKilled;
    public int leechesKilled;

    private JsonStatsManager jsonStats;

    void Start()
    {
        // A key that is missing from PlayerPrefs loads as 0, so on a first run every counter
        // starts at zero.
        enemiesKilled = PlayerPrefs.GetInt("Enemies Killed", 0);
        shellNodesKilled = PlayerPrefs.GetInt("Shell Nodes Killed", 0);
        speedNodesKilled = PlayerPrefs.GetInt("Speed Nodes Killed", 0);
        tankNodesKilled = PlayerPrefs.GetInt("Tank Nodes Killed", 0);
        splittingNodesKilled = PlayerPrefs.GetInt("Splitting Nodes Killed", 0);
        pulsatingNodesKilled = PlayerPrefs.GetInt("Pulsating Nodes Killed", 0);
        leechesKilled = PlayerPrefs.GetInt("Leeches Killed", 0);

        jsonStats = this.gameObject.GetComponent<JsonStatsManager>();
    }

    public void AddEnemiesKilled(string enemyType)
    {
        // Every call counts toward the total, even when enemyType matches none of the names below;
        // for example, "Boss" raises only enemiesKilled.
        enemiesKilled++;
        // SetInt changes PlayerPrefs in memory; Unity writes it to disk on PlayerPrefs.Save or
        // when the application quits.
        PlayerPrefs.SetInt("Enemies Killed", enemiesKilled);

        // The type names are compared exactly, so "shellnode" would not match ShellNode.
        if (enemyType == "ShellNode")
        {
            shellNodesKilled++;
            PlayerPrefs.SetInt("Shell Nodes Killed", shellNodesKilled); 
        }
        else if (enemyType == "SpeedNode")
        {
            speedNodesKilled++;
            PlayerPrefs.SetInt("Speed Nodes Killed", speedNodesKilled);
        }
        else if (enemyType == "TankNode")
        {
            tankNodesKilled++;
            PlayerPrefs.SetInt("Tank Nodes Killed", tankNodesKilled);
        }
        else if (enemyType == "SplittingNode")
        {
            splittingNodesKilled++;
            PlayerPrefs.SetInt("Splitting Nodes Killed", splittingNodesKilled);
        }
        else if (enemyType == "PulsatingNode")
        {
            pulsatingNodesKilled++;
            PlayerPrefs.SetInt("Pulsating Nodes Killed", pulsatingNodesKilled);
        }
        else if (enemyType == "Leech")
        {
            leechesKilled++;
            PlayerPrefs.SetInt("Leeches Killed", leechesKilled);
        }
    }
}

/*
 * Tracks survival currency and the kill count. GameEvents hit and death events add currencyPerHit
 * or currencyPerKill. Each change goes to UIManager, and adds and decreases also show a popup
 * through SurvScoreChange. Callers pass the current balance in, and the result replaces the stored
 * value.
 */
using UnityEngine;

public class SurvStatsManager : MonoBehaviour
{
    [SerializeField]
    private float currency;
    public float currencyPerKill;
    public float currencyPerHit;
    public float totalEnemiesKilled;

    public UIManager uiManager;
    public SurvScoreChange survScoreChange;

    void Start()
    {
        GameEvents.current.OnSurvivalEnemyDeath += OnEnemyDeath;
        GameEvents.current.OnSurvivalEnemyHit += OnEnemyHit;
        
        if (uiManager == null)
        {
            Debug.LogError("UI Manager is not referenced in the inspector");
        }
    }

    public void OnEnemyDeath()
    {
        // Events are ignored while this object is inactive, so no kills or currency are counted
        // then.
        if (gameObject.activeInHierarchy)
        {
            totalEnemiesKilled += 1;
            // Passes its own balance as the current value, so the result is currency plus
            // currencyPerKill.
            AddCurrency(currency, currencyPerKill);

            uiManager.OnEnemyDeath();
        }
    }

    public void OnEnemyHit()
    {
        if (gameObject.activeInHierarchy)
        {
            AddCurrency(currency, currencyPerHit);

            uiManager.OnEnemyHit();
        }
    }

    /// <summary>
    /// Sets the balance to current minus cost with no popup, so (100, 30) gives 70.
    /// </summary>
    public void SetCurrency(float current, float cost)
    {
        float newCurValue = current - cost;
        currency = newCurValue;
        uiManager.UpdateCurrency(newCurValue);
    }

    public void AddCurrency(float current, float amount)
    {
        float newCurrency = current + amount;

        currency = newCurrency;
        uiManager.UpdateCurrency(newCurrency);

        survScoreChange.Increase_Score(amount);
    }
    
    /// <summary>
    /// Does not check for a negative result; SurvivalDoor.TryOpenSurvDoor checks the balance before
    /// it calls this.
    /// </summary>
    public void DecreaseCurrency(float current, float amount)
    {
        float newCurrency = current - amount;

        currency = newCurrency;
        uiManager.UpdateCurrency(newCurrency);

        survScoreChange.Decrease_Score(amount);
    }

    public float GetCurrency()
    {
        return currency;
    }
}

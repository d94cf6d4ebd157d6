using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Survival HUD, found by the tag "UIManager": the purchase prompt of doors and buff pads, the
/// currency, the round and kill counters and the icons of bought buffs.
/// </summary>
public class UIManager : MonoBehaviour
{
    [Header("Purchase Prompt")]
    public GameObject promptUI;
    public TextMeshProUGUI promptText;

    [Header("Counters")]
    public TextMeshProUGUI currencyText;
    public TextMeshProUGUI roundText;
    public TextMeshProUGUI killsText;

    [Header("Buff Icons")]
    public GameObject overClock;
    public Image moreDam;
    public Image moreArmour;
    public Image moreHP;
    public Image AttackSpeedimg;

    private int round = 1;
    private int kills;

    void Start()
    {
        DisableUI();
        // The mystery box hides the prompt through these events (StateManager).
        GameEvents.current.OnDisplayPurchaseUI += DisplayUI;
        GameEvents.current.OnDisablePurchaseUI += DisableUI;
    }

    // Shows the prompt with the text of the door or pad the player stands on.
    public void DisplayUI(string text)
    {
        promptText.text = text;
        promptUI.SetActive(true);
    }

    public void DisableUI()
    {
        promptUI.SetActive(false);
    }

    public void OnEnemyDeath()
    {
        kills++;
        killsText.text = kills.ToString();
    }

    // A hit only pays currency, which SurvStatsManager shows through UpdateCurrency.
    public void OnEnemyHit()
    {
    }

    public void UpdateCurrency(float currency)
    {
        currencyText.text = currency.ToString("f0");
    }

    public void IncreaseRoundUI()
    {
        round++;
        roundText.text = "Round " + round;
    }
}

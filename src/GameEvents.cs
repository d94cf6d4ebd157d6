using UnityEngine;

/// <summary>
/// Central event hub; systems raise and subscribe to events here through the static current
/// instance.
/// </summary>
public class GameEvents : MonoBehaviour
{
    public static GameEvents current;

    /// <summary>
    /// The first instance becomes current and any later one destroys its whole GameObject; nothing
    /// here keeps it across scene loads.
    /// </summary>
    private void Awake()
    {
        //singleton
        if (current == null)
        {
            current = this;
        }
        else if (current != this)
        {
            Destroy(gameObject);
        }
    }
    #region Level Up
    public event System.Action OnLevelUp;
    /// <summary>
    /// EVENT FOR INCREASING LEVEL
    /// </summary>
    public void LevelUp()
    {
        // With no subscribers, raising an event does nothing; the same holds for every event
        // below.
        OnLevelUp?.Invoke();
    }
    #endregion

    #region Dialogue
    public event System.Action OnAdvanceDialogue;
    /// <summary>
    /// EVENT FOR MOVING PAST A LINE
    /// </summary>
    public void AdvanceDialogueEvent()
    {
        if (OnAdvanceDialogue != null)
        {
            OnAdvanceDialogue();
        }
    }
    public event System.Action<ConversationData> OnTriggerConversation;

    /// <summary>
    /// EVENT FOR DIALOGUE TRIGGERS
    /// </summary>
    /// <param name="convorsation"></param>
    public void TriggerConvorsation(ConversationData convorsation)
    {
        if (OnTriggerConversation != null)
        {
            OnTriggerConversation(convorsation);
        }
    }
    #endregion

    #region Leveling
    /// <summary>
    /// Same as OnLevelUp, but also passes the level number.
    /// </summary>
    public event System.Action<float> OnLevelUpWithLevel;
    /// <summary>
    /// EVENT FOR INCREASING LEVEL ALONG WITH WHAT LEVEL
    /// </summary>
    public void LevelUpithLevel(float curLevel)
    {
        if (OnLevelUpWithLevel != null)
        {
            OnLevelUpWithLevel(curLevel);
        }
    }
    #endregion

    #region Nuke
    public event System.Action OnNukePickup;

    /// <summary>
    /// EVENT FOR PICKING UP A NUKE
    /// </summary>
    public void NukePickup()
    {
        if (OnNukePickup != null)
        {
            OnNukePickup();
        }
    }
    #endregion
    #region Survival
    public event System.Action OnOpenSurvDoor;
    /// <summary>
    /// EVENT FOR OPENING A ROOM
    /// </summary>
    public void OpenSurvDoor()
    {
        if (OnOpenSurvDoor != null)
        {
            OnOpenSurvDoor();
        }
    }
    /// <summary>
    /// Raised after currency is spent and before the buff is applied.
    /// </summary>
    public event System.Action OnBuyBuff;

    /// <summary>
    /// EVENT FOR BUYING A BUFF
    /// </summary>
    public void BuyBuff()
    {
        if (OnBuyBuff != null)
        {
            OnBuyBuff();
        }
    }

    public event System.Action OnBuyMysteryBox;
    /// <summary>
    /// EVENT FOR BUYING A MYSTERY BOX
    /// </summary>
    public void BuyMysteryBox()
    {
        if (OnBuyMysteryBox != null)
        {
            OnBuyMysteryBox();
        }
    }

    public event System.Action OnGetSkillBox;
    /// <summary>
    /// EVENT FOR ACUIRING SKILL BOX
    /// </summary>
    public void GetSkillBox()
    {
        if (OnGetSkillBox != null)
        {
            OnGetSkillBox();
        }
    }

    public event System.Action<string> OnDisplayPurchaseUI;
    /// <summary>
    /// EVENT FOR DISPLAYING A PURCHASE UI
    /// </summary>
    public void DisplayPurchaseUI(string text)
    {
        if (OnDisplayPurchaseUI != null)
        {
            OnDisplayPurchaseUI(text);
        }
    }

    public event System.Action OnDisablePurchaseUI;

    /// <summary>
    /// EVENT FOR DISABLING PURCHASE UI
    /// </summary>
    public void DisablePurchaseUI()
    {
        if (OnDisablePurchaseUI != null)
        {
            OnDisablePurchaseUI();
        }
    }

    public event System.Action OnReloadScene;
    /// <summary>
    /// EVENT FOR RELOADING THE CURRENT SCENE
    /// </summary>
    public void ReloadScene()
    {
        if (OnReloadScene != null)
        {
            OnReloadScene();
        }
    }

    /// <summary>
    /// Carries the ID of the room the player survived in.
    /// </summary>
    public event System.Action<int> OnSurviveInRoom;
    public void SurviveInRoom(int id) 
    {
        if(OnSurviveInRoom != null)
        {
            OnSurviveInRoom(id);
        }
    }

    /// <summary>
    /// LevelManager counts round kills from this event, not from OnEnemyDeath.
    /// </summary>
    public event System.Action OnSurvivalEnemyDeath;

    /// <summary>
    /// EVENT FOR WHEN AN ENEMY DIES
    /// </summary>
    public void SurvivalEnemyDeath()
    {
        if (OnSurvivalEnemyDeath != null)
        {
            OnSurvivalEnemyDeath();
        }
    }

    public event System.Action OnSurvivalEnemyHit;

    /// <summary>
    /// EVENT FOR WHEN AN ENEMY IS HIT
    /// </summary>
    public void SurvivalEnemyHit()
    {
        if (OnSurvivalEnemyHit != null)
        {
            OnSurvivalEnemyHit();
        }
    }

    public event System.Action OnPlayerDamaged;

    /// <summary>
    /// EVENT FOR TAKING DAMAGE
    /// </summary>
    public void PlayerDamaged()
    {
        if (OnPlayerDamaged != null)
        {
            OnPlayerDamaged();
        }
    }
    public event System.Action OnRevivalPerkPurchase;

    /// <summary>
    /// EVENT FOR PURCHASING A REVIVAL PERK
    /// </summary>
    public void RevivalPerkPurchase()
    {
        if (OnRevivalPerkPurchase != null)
        {
            OnRevivalPerkPurchase();
        }
    }

    #endregion

    /// <summary>
    /// Raised when a round's spawning is done, so spawning can stop and the game waits for
    /// remaining enemies to die.
    /// </summary>
    public event System.Action OnRoundComplete;

    /// <summary>
    /// EVENT FOR COMPLETING A ROUND TO
    /// SKIP REST OF SPAWN COROUTINE AND
    /// WAIT UNTIL ALL ENEMIES ARE DEAD
    /// </summary>
    public void RoundComplete()
    {
        if (OnRoundComplete != null)
        {
            OnRoundComplete();
        }
    }

    public event System.Action OnSpawnedEnemy;

    /// <summary>
    /// EVENT FOR SPAWNING AN ENEMY
    /// </summary>
    public void SpawnedEnemy()
    {
        if (OnSpawnedEnemy != null)
        {
            OnSpawnedEnemy();
        }
    }

    public event System.Action OnEnemyDeath;

    /// <summary>
    /// EVENT FOR WHEN AN ENEMY DIES
    /// </summary>
    public void EnemyDeathEvent()
    {
        if (OnEnemyDeath != null)
        {
            OnEnemyDeath();
        }
    }

    public event System.Action OnSurvivalPowerStart;

    /// <summary>
    /// EVENT FOR STARTING POWER
    /// </summary>
    public void SurvivalPowerStart()
    {
        if (OnSurvivalPowerStart != null)
        {
            OnSurvivalPowerStart();
        }
    }

    public event System.Action OnTriggerAnimation;

    /// <summary>
    /// EVENT FOR TRIGGERING ALL ANIMATIONS
    /// </summary>
    public void TriggerAnimation()
    {
        if (OnTriggerAnimation != null)
        {
            OnTriggerAnimation();
        }
    }
}

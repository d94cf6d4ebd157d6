/// <summary>
/// A survival perk: which buff a pad sells or the player holds (PlayerPerksData).
/// </summary>
[System.Serializable]
public class Buff
{
    /// <summary>
    /// Members take their values from 0 in declaration order, and Unity serializes enum fields by
    /// that number, so inserting or reordering members changes what existing assets and saved data
    /// point to.
    /// </summary>
    public enum Buffs
    {
        SonicRifts,
        PowerSurge,
        RampantRegeneration,
        AutoXV9,
        NeonBarrier,
        LifeLine,
        RapidFury,
        PulseBlast,
        Overclock,
        LashingBlitz,
        CollingCell,
        SupersonicDash,
        Kickstarter,
        LastChance,
        RokorziumBeacon,
        TimeCapsule,
        AmplifyVolume,
        CollateralDamage,
        VoltZap,
        GatlingGun,
        RocketMayhem,
        WaveReflections,
        EngineBurst,
        EnergyStorm,
        AllIn,
        IncreasedDamage,
        IncreaseArmor,
        IncreaseAttackSpeed,
        IncreaseHealth
    }

    /// <summary>
    /// A new or unset Buff holds 0 here, which is SonicRifts.
    /// </summary>
    public Buffs buff;
}

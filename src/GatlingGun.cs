using UnityEngine;

/// <summary>
/// The Gatling Gun's firing area (Skills.GatlingGunOBJ, tagged "GatlingGun"). Skills switches it on
/// and off; BaseMobDeath deals the damage ticks to mobs inside it while Skills.GGActive is on.
/// </summary>
public class GatlingGun : MonoBehaviour
{
}

/*
 * Asset that stores one active perk and a list of passive perks.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu (fileName = "PerksData", menuName = "ScriptableObjects/PlayerPerks")]

public class PlayerPerksData : ScriptableObject {
	public Buff CurrentActivePerk;
	public List < Buff > CurrentPassivePerks;

	void OnEnable () {

	}
}

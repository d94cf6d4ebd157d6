/*
 * Adds nothing to SurvivalLevelData; only the type itself differs.
 */
using UnityEngine;

public class S1Data : SurvivalLevelData
{
}

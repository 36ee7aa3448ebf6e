/*
 * Adds nothing to TalleNorStatAndAchievementController; it only gives the inherited behavior its
 * own component type.
 */
using UnityEngine;

public class SteamStatsAndAchievementsController : TalleNorStatAndAchievementController {
	
}

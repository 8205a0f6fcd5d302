/*
 * Holds a leaderboard identifier string as a compile-time constant.
 */
using UnityEngine;

public static class GooglePlay
{
	public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";
}

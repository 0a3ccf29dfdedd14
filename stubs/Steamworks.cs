// Stand-in for Steamworks: a plain replacement for the game's server, not a client of it. It records
// achievements, keeps the best score of each leaderboard and delivers the find result to the handler;
// each is printed for the host.
using System;
using System.Collections.Generic;

namespace Steamworks
{
	public struct SteamLeaderboard_t { public ulong m_SteamLeaderboard; }
	public struct SteamAPICall_t { public ulong m_SteamAPICall; }
	public struct LeaderboardFindResult_t { public SteamLeaderboard_t m_hSteamLeaderboard; public byte m_bLeaderboardFound; }
	public enum ELeaderboardUploadScoreMethod { k_ELeaderboardUploadScoreMethodNone, k_ELeaderboardUploadScoreMethodKeepBest, k_ELeaderboardUploadScoreMethodForceUpdate }

	public static class SteamUserStats
	{
		public static HashSet<string> achievements = new HashSet<string>();
		public static List<string> leaderboards = new List<string>();
		public static Dictionary<string, int> scores = new Dictionary<string, int>();

		public static bool SetAchievement(string name)
		{
			if (achievements.Add(name)) UnityEngine.Engine.Print($"[achievement] {name}");
			return true;
		}
		public static bool StoreStats() => true;

		/// <summary>The call names the board it finds: its place in the list, from 1.</summary>
		public static SteamAPICall_t FindLeaderboard(string name)
		{
			if (!leaderboards.Contains(name)) leaderboards.Add(name);
			return new SteamAPICall_t { m_SteamAPICall = (ulong)leaderboards.IndexOf(name) + 1 };
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t board, ELeaderboardUploadScoreMethod method, int score, int[] details, int detailCount)
		{
			var name = leaderboards[(int)board.m_SteamLeaderboard - 1];
			bool keepBest = method == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodKeepBest;
			if (!keepBest || !scores.TryGetValue(name, out var best) || score > best) scores[name] = score;
			UnityEngine.Engine.Print($"[leaderboard] {name}: {score} (best {scores[name]})");
			return new SteamAPICall_t();
		}
	}

	public sealed class CallResult<T>
	{
		public delegate void APIDispatchDelegate(T result, bool failure);
		APIDispatchDelegate handler;
		public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T> { handler = func };

		/// <summary>Delivers the call's result to the handler.</summary>
		public void Set(SteamAPICall_t call, APIDispatchDelegate func = null)
		{
			if (func != null) handler = func;
			object result = new LeaderboardFindResult_t { m_hSteamLeaderboard = new SteamLeaderboard_t { m_SteamLeaderboard = call.m_SteamAPICall }, m_bLeaderboardFound = 1 };
			handler?.Invoke((T)result, false);
		}
	}
}

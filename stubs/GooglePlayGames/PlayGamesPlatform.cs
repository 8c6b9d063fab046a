// Stand-in for the Google Play Games plug-in (a sign-in service, not rebuilt here): the platform
// that Social hands its calls to, and the clients that src's PlayGamesClientFactory picks from.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient();

		public static void Activate() { Social.Active = new PlayGamesPlatform(); }

		public ILocalUser localUser { get { return this; } }
		public void Authenticate(Action<bool> callback) { client.Authenticate(callback); }
		public void ReportScore(long score, string board, Action<bool> callback) { client.ReportScore(score, board, callback); }
		public void ShowLeaderboardUI() { client.ShowLeaderboardUI(); }
		public void ShowAchievementsUI() { client.ShowAchievementsUI(); }
	}
}

namespace GooglePlayGames.BasicApi {
	public interface IPlayGamesClient {
		void Authenticate(Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}

	/// <summary>The client off the device: signs in, keeps each board's best score for the run and prints the boards.</summary>
	public class DummyClient : IPlayGamesClient {
		Dictionary<string, long> boards = new Dictionary<string, long>();

		public void Authenticate(Action<bool> callback) { callback(true); }
		public void ReportScore(long score, string board, Action<bool> callback) {
			long best;
			if (!boards.TryGetValue(board, out best) || score > best) boards[board] = score;
			callback(true);
		}
		public void ShowLeaderboardUI() {
			Debug.Log("leaderboards:");
			foreach (var board in boards) Debug.Log("  " + board.Key + ": " + board.Value);
		}
		public void ShowAchievementsUI() { Debug.Log("achievements: none yet"); }
	}
}

namespace GooglePlayGames.Android {
	/// <summary>The client on a device: there is none here, so sign-in fails and nothing is shown.</summary>
	public class AndroidClient : IPlayGamesClient {
		public void Authenticate(Action<bool> callback) { callback(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public void ShowLeaderboardUI() { }
		public void ShowAchievementsUI() { }
	}
}

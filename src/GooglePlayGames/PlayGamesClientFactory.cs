/*
 * Returns a DummyClient when running in the Unity editor and an AndroidClient everywhere else.
 */
using UnityEngine;

using GooglePlayGames.BasicApi;

namespace GooglePlayGames {
	class PlayGamesClientFactory {
		internal static IPlayGamesClient GetPlatformPlayGamesClient() {
			//this is the factory method right here
			if (Application.isEditor) {
				return new global::GooglePlayGames.BasicApi.DummyClient();
			}
			return new global::GooglePlayGames.Android.AndroidClient();
		}
	}
}

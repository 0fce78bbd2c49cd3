// Stand-in for UnityEngine.Social (the social platform behind Google Play Games / Game Center): a local player signs in; the shown UIs are told to the player.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		private class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				callback(true);
			}
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void ShowAchievementsUI()
		{
			Host.Shown.Add("achievements UI shown");
		}

		public static void ShowLeaderboardUI()
		{
			Host.Shown.Add("leaderboard UI shown");
		}
	}
}

// Stand-in for UnityEngine.Social (the social platform behind Google Play Games / Game Center): a local player signs in; the shown UIs are counted.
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

		// How many times each platform UI was shown.
		public static int AchievementsUIShown { get; private set; }
		public static int LeaderboardUIShown { get; private set; }

		public static void ShowAchievementsUI()
		{
			AchievementsUIShown++;
		}

		public static void ShowLeaderboardUI()
		{
			LeaderboardUIShown++;
		}
	}
}

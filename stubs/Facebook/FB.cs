// Stand-in for the Facebook SDK for Unity (Facebook.Unity): a local player signs in; share and invite succeed, their dialogs are told
// to the player, and nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IAppInviteResult : IResult { }
	public interface IShareResult : IResult
	{
		string PostId { get; }
	}

	// A finished dialog: no error, not cancelled, and no post id since nothing was posted.
	internal class Result : ILoginResult, IAppInviteResult, IShareResult
	{
		public string Error { get { return null; } }
		public bool Cancelled { get { return false; } }
		public string PostId { get { return null; } }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }
		public string TokenString { get; private set; }
		public string UserId { get; private set; }

		internal AccessToken(string tokenString, string userId)
		{
			TokenString = tokenString;
			UserId = userId;
		}
	}

	public static class FB
	{
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), "local-player");
			callback?.Invoke(new Result());
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			UnityEngine.Host.Shown.Add("facebook share: " + contentURL);
			callback?.Invoke(new Result());
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
			{
				UnityEngine.Host.Shown.Add("facebook invite: " + appLinkUrl);
				callback?.Invoke(new Result());
			}
		}
	}
}

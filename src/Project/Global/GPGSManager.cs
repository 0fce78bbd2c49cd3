using UnityEngine;

[AddComponentMenu("Project/Global/GPGSManager")]
/// <summary>
/// 구글 플레이 게임 서비스 (업적, 리더보드).
/// </summary>
public class GPGSManager : MonoBehaviour
{
	public bool bLogin = false;
	public int nKind = 0;	// 로그인 후 보여줄 UI (1: 업적, 2: 리더보드)

	public void InitializeGPGS()
	{
		// 플러그인 없이 Social 기본 플랫폼을 쓴다.
	}

	public void LoginGPGS()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			bLogin = success;
			if (!success)
				return;

			if (nKind == 1)
				ShowAchievementsUI();
			else if (nKind == 2)
				ShowLeaderboardUI();
		});
	}

	public void ShowAchievementsUI()
	{
		Social.ShowAchievementsUI();
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}
}

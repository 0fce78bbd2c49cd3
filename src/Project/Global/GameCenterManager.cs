using UnityEngine;

[AddComponentMenu("Project/Global/GameCenterManager")]
/// <summary>
/// 게임 센터 (리더보드). 함수 이름은 GPGSManager 와 같다.
/// </summary>
public class GameCenterManager : MonoBehaviour
{
	public bool bLogin = false;
	public int nKind = 0;	// 로그인 후 보여줄 UI (2: 리더보드)

	public void InitializeGPGS()
	{
		// 게임 센터는 Social 기본 플랫폼이다.
	}

	public void LoginGPGS()
	{
		Social.localUser.Authenticate((bool success) =>
		{
			bLogin = success;
			if (success && nKind == 2)
				ShowLeaderboardUI();
		});
	}

	public void ShowLeaderboardUI()
	{
		Social.ShowLeaderboardUI();
	}
}

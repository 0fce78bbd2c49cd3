using UnityEngine;
using System.IO;

/// <summary>
/// 스크린샷 캡쳐러.
/// </summary>
[AddComponentMenu("Project/common/visual/ScreenShotCapturer")]
public class ScreenShotCapturer : MonoBehaviour {
	/// <summary>
	/// 파일을 체크하는 주기.
	/// </summary>
	const float CHECKFILE_INTERVAL = 0.1f;

	/// <summary>
	/// 델리게이트.
	/// </summary>
	public System.Action<byte[]> m_Delegate;

	/// <summary>
	/// 캡쳐하는 동안 로딩화면을 보여줄지 여부.
	/// </summary>
	public bool m_ShowLoadingUI = false;

	/// <summary>
	/// 파일.
	/// </summary>
	string m_TempFilePath;
	string m_TempFileName;

	/// <summary>
	/// 파일을 체크하려고 누적한 시간.
	/// </summary>
	float m_CheckFileDuration;

	/// <summary>
	/// 이전 파일 크기.
	/// </summary>
	long m_PrevFileSize;

	/// <summary>
	/// 시작.
	/// </summary>
	void Start() {
		// 첫번째 체크 시간은 바로.
		m_CheckFileDuration = 0;

		m_PrevFileSize = 0;

		StartCaptureScreenShot();
	}

	/// <summary>
	/// 매 프레임.
	/// </summary>
	void Update() {
		CheckScreenShot();
	}

	/// <summary>
	/// 스크린샷 시작.
	/// </summary>
	void StartCaptureScreenShot() {
		m_TempFilePath = Application.persistentDataPath + "/";
		m_TempFileName = Util.MakePlayerGUID();

		// 안드로이드는 파일 이름만 하면 Application.persistentDataPath + "/" 으로 만들어진다.
		if( GLS.Inst.IsAndroid() || GLS.Inst.IsIPhone() ) {
			Application.CaptureScreenshot( m_TempFileName );
		}
		// Editor나 기타는 경로까지 모두 해줘야합니다.
		else {
			Application.CaptureScreenshot( m_TempFilePath + m_TempFileName );
		}
	}

	/// <summary>
	/// 스크린샷이 되었는지 체크.
	/// </summary>
	void CheckScreenShot() {
		m_CheckFileDuration += Time.deltaTime;

		// 주기 체크.
		if( m_CheckFileDuration < CHECKFILE_INTERVAL ) {
			return;
		}

		// Subtracting instead of zeroing keeps the 0.1 second rhythm when one frame overshoots it.
		m_CheckFileDuration -= CHECKFILE_INTERVAL;

		// 파일 정보.
		FileInfo tFI = new FileInfo( m_TempFilePath + m_TempFileName );

		// 파일이 있다면??
		if( tFI.Exists == true ) {
			byte[] tBytes = null;

			// 지금쯤 바이너리로 읽어들이자.
			if( m_ShowLoadingUI == true ) {
				// Shown on every check that finds the file, including checks that return early
				// below.
				GLS.Inst.LoadingUI.Show( true );
			}

			FileStream tFS = new FileStream( m_TempFilePath + m_TempFileName, FileMode.Open, FileAccess.Read );

			// 기존과 사이즈가 같은가??
			if( m_PrevFileSize == 0 ) {
				m_PrevFileSize = tFS.Length;
				tFS.Close();
				return;
			}
			if( m_PrevFileSize != tFS.Length ) {
				m_PrevFileSize = tFS.Length;
				tFS.Close();
				return;
			}

			tBytes = new byte[ tFS.Length ];
			tFS.Read( tBytes, 0, tBytes.Length );
			tFS.Close();

			// The temp file is deleted before the callback, so the delegate receives only the
			// bytes.
			tFI.Delete();

			if( m_Delegate != null ) {
				m_Delegate( tBytes );
			}

			// Removes only this component, which ends the polling. The GameObject stays.
			Destroy( this );
		}
	}
}

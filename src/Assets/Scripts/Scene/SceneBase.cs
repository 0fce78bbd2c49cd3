using UnityEngine;

/// <summary>
/// Scene lifecycle. Only LoadScene and DestroyScene must be overridden; the other methods default
/// to doing nothing.
/// </summary>
public abstract class SceneBase  
{
	public abstract void LoadScene();													// 씬의 오브젝트를 로드하는 함수
	public abstract void DestroyScene();												// 씬의 오브젝트를 모두 제거하는 함수
	public virtual void LateLoadScene() { }												// 씬의 자원(Resources) 를 로드하는 함수
	public virtual void UpdateScene() { }												// 씬의 업데이트 함수
	public virtual void UpdateGUI() { }													// 씬의 GUI 처리를 위한 함수

	public virtual void OnApplicationPause( bool pause ) { }							// 홈 버튼을 눌렀다 다시 진입 했을 때 처리
	public virtual void OnApplicationQuit() { }											// 종료 이벤트 처리
}

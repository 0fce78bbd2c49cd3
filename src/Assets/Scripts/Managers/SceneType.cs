// 씬 종류 (SceneManager.m_Scenes 인덱스, AudioClips/<SceneType> 폴더 이름)
public enum SceneType
{
    None,
    LogoScene,
    StartScene,
    GameScene,
    FriendScene,
    Count
}

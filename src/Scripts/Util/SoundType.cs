// 사운드 종류. 이름 = Resources/AudioClips/<폴더>/ 의 AudioClip 파일 이름
public enum PlayType
{
	OneShot,
	Loop
}

// AudioClips/GlobalSound
public enum GlobalSound
{
	BGMStartNormal,
	ButtonNormal02,
	PopupNormal
}

// AudioClips/GameScene
public enum GameSceneSound
{
	Attack,
	AttackTreasureBox,
	BossDieNorm,
	ButtonAutoQuest,
	ButtonDownTab,
	Character_Unlock,
	EnemyDie,
	GoldEnemy,
	GuardCrusher,
	LuckyChance_End,
	LuckyChance_Ing,
	LuckyChance_Stop,
	OfflineGoldPopup,
	QuestPress,
	Quest_Unlock,
	QuestCompleteAlarm,
	TouchGoldAcquire,
	TabDamageIng
}

// AudioClips/StartScene, LogoScene, FriendScene: 재생하는 사운드 없음
public enum StartSceneSound
{
}

public enum LogoSceneSound
{
}

public enum FriendSceneSound
{
}

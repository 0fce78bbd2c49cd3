/*
 * Holds the player's save state in one PlayerState struct and moves it to and from storage. On
 * Android and iPhone it uses an Amazon Cognito Sync dataset. There CreateDataset must open
 * playerInfo and hook the sync callbacks before any other dataset method runs. SaveToDataset puts
 * a serialized copy into the dataset, LoadFromDataset synchronizes it, and HandleSyncSuccess or
 * HandleSyncFailure ends the load. Other platforms serialize the state into PlayerPrefs under
 * "Player". The underscore-prefixed properties read and write single fields of the shared Player
 * through the singleton.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Amazon.Runtime;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;

public class GameDataManager
{
	/// <summary>
	/// Created on first access of instance; the constructor is public, so a separate object can
	/// still be made, and it would have its own Player.
	/// </summary>
	private static GameDataManager m_Instance = null;
	public static GameDataManager instance{
		get{
			if(m_Instance == null){
				m_Instance = new GameDataManager();
			}
			return m_Instance;
		}
	}
	
	/// <summary>
	/// When true, HandleSyncSuccess returns at once, skipping both the state update and the steps
	/// that end loading.
	/// </summary>
	private bool mergeInCourse = false;
	/// <summary>
	/// Set back to false by every sync outcome and by the error branch of LoadFromDataset.
	/// </summary>
	public bool playerDataLoading = false;
	/// <summary>
	/// Null until CreateDataset runs, and the dataset methods below read it without a null check.
	/// </summary>
	private Dataset playerInfo;
	private string playerData;
	/// <summary>
	/// Must be set before Credentials is first read on a mobile platform, because the credentials
	/// object is built once with whatever value this holds at that moment.
	/// </summary>
	public string IdentityPoolId = string.Empty;
	
	private CognitoAWSCredentials _credentials;
	public CognitoAWSCredentials Credentials {
		get{
			// Built only on Android or iPhone; elsewhere the field stays null and null is
			// returned.
			if(GLS.Inst.IsAndroid() == true || GLS.Inst.IsIPhone() == true)
			{
				if (this._credentials == null) {
					this._credentials = new CognitoAWSCredentials(this.IdentityPoolId, Amazon.RegionEndpoint.USEast1);
				}
			}
			
			return this._credentials;
		}
	}
	
	private CognitoSyncManager _syncManager;
	public CognitoSyncManager SyncManager {
		get{
			// Built lazily from Credentials in the same region and, like Credentials, left null
			// off Android and iPhone, so CreateDataset is only usable on those platforms.
			if(GLS.Inst.IsAndroid() == true || GLS.Inst.IsIPhone() == true)
			{
				if (this._syncManager == null) {
					this._syncManager = new CognitoSyncManager(this.Credentials, new Amazon.CognitoSync.AmazonCognitoSyncConfig{RegionEndpoint = Amazon.RegionEndpoint.USEast1});
				}
			}
			
			return this._syncManager;
		}
	}
	
	/// <summary>
	/// A struct field: the property setters change it in place, and each load assigns a whole new
	/// value, replacing every field at once.
	/// </summary>
	private PlayerState Player = new PlayerState();
	
	#region singletone function
	public GameDataManager(){
	}
	#endregion //singletone function
	
	#region File Load
	/* =================================
		File Load
	================================= */
	public void FileGameDataSave(){
		// On mobile the state is only put into the local dataset (false skips synchronizing);
		// elsewhere it goes to PlayerPrefs.
		if(GLS.Inst.IsAndroid() == true || GLS.Inst.IsIPhone() == true)
		{
			SaveToDataset(false);
		}else
		{
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream();
			
			bf.Serialize(ms, Player);
			// Binary form, then base64, then Util.EncryptData; FileGameDataLoad undoes these steps
			// in reverse order.
			PlayerPrefs.SetString("Player", Util.EncryptData(System.Convert.ToBase64String(ms.GetBuffer())));
		}
	}
	
	/// <summary>
	/// Reads only PlayerPrefs, on every platform; CheckToDataset is the dataset counterpart.
	/// </summary>
	public bool FileGameDataLoad(){
		bool _state = false;
		string _data = PlayerPrefs.GetString("Player");
		
		// PlayerPrefs returns an empty string for a missing key, so a first run returns false and
		// leaves Player untouched.
		if(!string.IsNullOrEmpty(_data)){
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(Util.DecryptData(_data)));
			
			Player = (PlayerState)bf.Deserialize(ms);
			
			// A save with startPackUse set but startPackNewUse still 0 gets startPackNewUse 1;
			// CheckToDataset applies the same rule.
			if(Player.startPackUse == true && Player.startPackNewUse == 0) Player.startPackNewUse = 1;
			
			_state = true;
		}else{
			_state = false;
		}
		
		return _state;
	}
	
	public void FileGameDataInit(){
		// The per-player arrays are sized from the tables in GameData, so those tables must be
		// loaded before this runs.
		Player.questLevel = new int[GameData.Instance.mQuests.ToList().Count];
		Player.questCountTime = new float[GameData.Instance.mQuests.ToList().Count];
		
		Player.questNewLevel = new int[50];
		Player.questNewCountTime = new float[50];
		Player.weaponNumber = new int[GameData.Instance.mWeapons.ToList().Count];
		// Jagged array with one row per hero; each row is as long as the weapon table and is
		// created in the loop below.
		Player.weaponLevel = new int[GameData.Instance.mHeros.ToList().Count][];
		Player.treasureLevel = new int[GameData.Instance.mTreasures.ToList().Count];
		
		Player.petLevel = new int[GameData.Instance.mPets.ToList().Count];
		
		Player.heroLevel = new int[4];
		Player.worldStar = new int[70];
		
		Player.couponUse = new bool[256];
		
		Player.nowStage = 1;
		
		for(int i=0;i<GameData.Instance.mHeros.ToList().Count;i++){
			Player.weaponLevel[i] = new int[GameData.Instance.mWeapons.ToList().Count];
			// Every hero starts with its first weapon at level 1; this needs at least one weapon
			// in the table, otherwise the index throws.
			Player.weaponLevel[i][0] = 1;
		}
		
		Player.critical = GameUIManager.CRITICAL_BASE;
		Player.criProbability = GameUIManager.CRIPROBABILITY_BASE;
		
		Player.attack = GLS.Inst.GameMgr.weaponItems[0].attack;
		
		// Writes gold through the singleton rather than this object's Player; the two are the same
		// only when FileGameDataInit runs on instance.
		instance._gold = GameUIManager.START_GOLD;
		Player.gem = 0;
		Player.key = 0;
		Player.worldStage = 1;
		Player.worldField = 1;
		
		Player.heroLevel[0] = 1;
		
		// On mobile, SaveToDataset with its default true also synchronizes, so playerInfo must
		// already exist.
		if(GLS.Inst.IsAndroid() == true || GLS.Inst.IsIPhone() == true)
		{
			SaveToDataset();
		}else
		{
			FileGameDataSave();
		}
		
	}
	#endregion //File Load
	
	
	#region AWS Load
	/* =================================
		AWS Load
	================================= */
	public void CreateDataset(){
		// Success and failure are events, so += adds handlers; the conflict, merge and delete
		// callbacks are single delegates that = replaces.
		playerInfo = SyncManager.OpenOrCreateDataset("PlayerInfo");
		
		playerInfo.OnSyncSuccess += HandleSyncSuccess;
		playerInfo.OnSyncFailure += HandleSyncFailure;
		playerInfo.OnSyncConflict = HandleSyncConflict;
		playerInfo.OnDatasetMerged = HandleDatasetMerged;
		playerInfo.OnDatasetDeleted = HandleDatasetDeleted;
	}
	
	public void SaveToDataset(bool state = true){
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		
		bf.Serialize(ms, Player);
		// Unlike the PlayerPrefs path, this string is not passed through Util.EncryptData;
		// CheckToDataset and HandleSyncSuccess decode it without Util.DecryptData to match.
		playerData = System.Convert.ToBase64String(ms.GetBuffer());
		playerInfo.Put("playerData", playerData);
		
		// With the default true, the put is followed by a synchronize through LoadFromDataset.
		if(state == true) LoadFromDataset();
	}
	
	public void LoadFromDataset(){
		// When m_bDataTableDownLoadError is set, nothing is synchronized; the else branch runs the
		// same steps that end loading in the sync handlers, so loading still finishes.
		if(DataManager.GetClass().m_bDataTableDownLoadError == false)
		{
			playerInfo.Synchronize();
		}else
		{
			instance.playerDataLoading = false;
			GLS.Inst.LoadingUI.Show(false);
			if(DataManager.GetClass().m_bFacebookDataLoad == true) GameUIManager.instance.InitGameScene();
			if(DataManager.GetClass().m_bExitAwsSave == true) Application.Quit();
		}
	}
	
	public bool CheckToDataset(){
		bool _state = false;
		// Reads the local dataset copy only, with no synchronize. Empty or missing data returns
		// false and leaves Player unchanged.
		playerData = string.IsNullOrEmpty(playerInfo.Get("playerData")) ? string.Empty : playerInfo.Get("playerData");
		if(playerData == string.Empty){
			_state = false;
		}else {
			BinaryFormatter bf = new BinaryFormatter();
			// The binder makes any type name other than PlayerState fail with
			// SerializationException during Deserialize.
			bf.Binder = new PlayerStateBinder();
			MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(playerData));
			
			Player = (PlayerState)bf.Deserialize(ms);
			
			if(Player.startPackUse == true && Player.startPackNewUse == 0) Player.startPackNewUse = 1;
			
			_state = true;
		}
		
		return _state;
	}
	
	public void RemoveToDataset(){
		// Removes the record and synchronizes, and does neither when the table download failed.
		if(DataManager.GetClass().m_bDataTableDownLoadError == false)
		{
			playerInfo.Remove("playerData");
			playerInfo.Synchronize();
		}
	}
	
	private bool HandleDatasetDeleted(Dataset dataset){
		return true;
	}
	
	// Synchronize
	public bool HandleDatasetMerged(Dataset localDataset, List<string> mergedDatasetNames){
		return true;  // the corresponding remote merged datasets are to be deleted
	}
	
	private bool HandleSyncConflict(Dataset dataset, List<SyncConflict> conflicts){
		List<Record> resolvedRecords = new List<Record>();
		foreach (SyncConflict conflict in conflicts){
			// Every conflict is settled with the remote record, so local values in a conflicting
			// record are replaced.
			resolvedRecords.Add(conflict.ResolveWithRemoteRecord());
		}
		
		dataset.Resolve(resolvedRecords);
		
		return true;
	}
	
	private void HandleSyncSuccess(object sender, SyncSuccessEvent e){
		if(mergeInCourse){
			return;
		}
		
		Dataset dataset = sender as Dataset;
		
		if(dataset.Metadata != null){
			
		}
		
		// With m_bFacebookDataLoad set, the remote copy is taken only if it reached a later stage.
		// Local nowStage 12 against remote 15 adopts the remote save; 15 against 12 keeps the
		// local one.
		if(DataManager.GetClass().m_bFacebookDataLoad == true){
			playerData = dataset.Get("playerData");
			
			if(!string.IsNullOrEmpty(playerData)){
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new PlayerStateBinder();
				MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(playerData));
				
				PlayerState awsPlayer = (PlayerState)bf.Deserialize(ms);
				
				if(Player.nowStage < awsPlayer.nowStage) Player = awsPlayer;
			}
		} else if (dataset == playerInfo) {
			playerData = dataset.Get ("playerData");
			if(!string.IsNullOrEmpty(playerData)){
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new PlayerStateBinder();
				MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(playerData));
			
				Player = (PlayerState)bf.Deserialize(ms);
			}	
		}
		// These steps are shared with HandleSyncFailure and the error branch of LoadFromDataset,
		// and they run whether or not Player changed.
		instance.playerDataLoading = false;
		GLS.Inst.LoadingUI.Show(false);
		if(DataManager.GetClass().m_bFacebookDataLoad == true) GameUIManager.instance.InitGameScene();
		if(DataManager.GetClass().m_bExitAwsSave == true) Application.Quit();
	}
	
	/// <summary>
	/// A failed sync leaves Player as it was but ends loading exactly as a success does.
	/// </summary>
	private void HandleSyncFailure(object sender, SyncFailureEvent e){
		instance.playerDataLoading = false;
		GLS.Inst.LoadingUI.Show(false);
		if(DataManager.GetClass().m_bFacebookDataLoad == true) GameUIManager.instance.InitGameScene();
		if(DataManager.GetClass().m_bExitAwsSave == true) Application.Quit();
	}
	#endregion //AWS Load
	
	
	// Data Save, Data Load
	#region Saved Player Data
	/* =================================
		Saved Player Data
	================================= */
	// gold
	public double _gold { 
		// Setters write into the Player field itself and save nothing; a change is stored only by
		// a later FileGameDataSave or SaveToDataset.
		set{
			Player.gold = value;
		}
		get{
			return Player.gold;
		}
	}
	
	// key
	public long _key { 
		set{
			Player.key = value;
		}
		get{
			return Player.key;
		}
	}
	
	// gem
	public int _gem { 
		set{
			Player.gem = value;
		}
		get{
			return Player.gem;
		}
	}
	
	// keyPlus
	public int _keyPlus { 
		set{
			Player.keyPlus = value;
		}
		get{
			return Player.keyPlus;
		}
	}
	
	// attack
	public double _attack { 
		set{
			Player.attack = value;
		}
		get{
			return Player.attack;
		}
	}
	
	// attackPlus
	public int _attackPlus { 
		set{
			Player.attackPlus = value;
		}
		get{
			return Player.attackPlus;
		}
	}
	
	// critical
	public int _critical { 
		set{
			Player.critical = value;
		}
		get{
			return Player.critical;
		}
	}
	
	// criProbability
	public int _criProbability { 
		set{
			Player.criProbability = value;
		}
		get{
			return Player.criProbability;
		}
	}
	
	// questGoldPlus
	public int _questGoldPlus { 
		set{
			Player.questGoldPlus = value;
		}
		get{
			return Player.questGoldPlus;
		}
	}
	
	// questTimeDecrease
	public int _questTimeDecrease { 
		set{
			Player.questTimeDecrease = value;
		}
		get{
			return Player.questTimeDecrease;
		}
	}
	
	// questGoldDecrease
	public int _questGoldDecrease { 
		set{
			Player.questGoldDecrease = value;
		}
		get{
			return Player.questGoldDecrease;
		}
	}
	
	// weaponGoldDecrease
	public int _weaponGoldDecrease { 
		set{
			Player.weaponGoldDecrease = value;
		}
		get{
			return Player.weaponGoldDecrease;
		}
	}

	// attackTime
	public int _attackTime { 
		set{
			Player.attackTime = value;
		}
		get{
			return Player.attackTime;
		}
	}

	// enemyDieGold
	public int _enemyDieGold { 
		set{
			Player.enemyDieGold = value;
		}
		get{
			return Player.enemyDieGold;
		}
	}

	// monsterHP
	public double _monsterHP { 
		set{
			Player.monsterHP = value;
		}
		get{
			return Player.monsterHP;
		}
	}
		
	// nowStage
	public int _nowStage { 
		set{
			Player.nowStage = value;
		}
		get{
			return Player.nowStage;
		}
	}
	
	// nowSubStage
	public int _nowSubStage { 
		set{
			Player.nowSubStage = value;
		}
		get{
			return Player.nowSubStage;
		}
	}

	// questLevel
	public int[] _questLevel { 
		// Array properties hand out the stored array itself, so writing an element changes Player
		// directly, without calling the setter.
		set{
			Player.questLevel = value;
		}
		get{
			return Player.questLevel;
		}
	}
	
	// questNumber
	public int _questNumber { 
		set{
			Player.questNumber = value;
		}
		get{
			return Player.questNumber;
		}
	}
	
	// autoQuestNumber
	public int _autoQuestNumber { 
		set{
			Player.autoQuestNumber = value;
		}
		get{
			return Player.autoQuestNumber;
		}
	}
	
	
	// weaponNumber
	public int[] _weaponNumber { 
		set{
			Player.weaponNumber = value;
		}
		get{
			return Player.weaponNumber;
		}
	}
	
	
	
	// itemSpeedTime
	public float _itemSpeedTime { 
		set{
			Player.itemSpeedTime = value;
		}
		get{
			return Player.itemSpeedTime;
		}
	}
	// itemCoinTime
	public float _itemCoinTime { 
		set{
			Player.itemCoinTime = value;
		}
		get{
			return Player.itemCoinTime;
		}
	}
	// itemAttackTime
	public float _itemAttackTime { 
		set{
			Player.itemAttackTime = value;
		}
		get{
			return Player.itemAttackTime;
		}
	}
	
	
	
	// weaponLevel
	public int[][] _weaponLevel { 
		// Indexed [hero][weapon], matching the layout built in FileGameDataInit.
		set{
			Player.weaponLevel = value;
		}
		get{
			return Player.weaponLevel;
		}
	}
	
	// treasureLevel
	public int[] _treasureLevel { 
		set{
			Player.treasureLevel = value;
		}
		get{
			return Player.treasureLevel;
		}
	}
	
	// petLevel
	public int[] _petLevel { 
		set{
			Player.petLevel = value;
		}
		get{
			return Player.petLevel;
		}
	}
	
	// hero
	public int _hero{ 
		set{
			Player.hero = value;
		}
		get{
			return Player.hero;
		}
	}
	
	// heroLevel
	public int[] _heroLevel { 
		set{
			Player.heroLevel = value;
		}
		get{
			return Player.heroLevel;
		}
	}
	
	// worldStage
	public int _worldStage { 
		set{
			Player.worldStage = value;
		}
		get{
			return Player.worldStage;
		}
	}
	
	// worldField
	public int _worldField{ 
		set{
			Player.worldField = value;
		}
		get{
			return Player.worldField;
		}
	}
	
	// lastLogoutTime
	public long _lastLogoutTime { 
		set{
			Player.lastLogoutTime = value;
		}
		get{
			return Player.lastLogoutTime;
		}
	}
	
	public double _beforeNormalMonsterHP{
		set{
			Player.beforeNormalMonsterHP = value;
		}
		get{
			return Player.beforeNormalMonsterHP;
		}
	}
	
	public double _beforeBossMonsterHP{
		set{
			Player.beforeBossMonsterHP = value;
		}
		get{
			return Player.beforeBossMonsterHP;
		}	
	}
	
	public int _nowSaveStage{
		set{
			Player.nowSaveStage = value;
		}
		get{
			return Player.nowSaveStage;
		}	
	}
	
	public int _nowSaveBossStage{
		set{
			Player.nowSaveBossStage = value;
		}
		get{
			return Player.nowSaveBossStage;
		}	
	}
	
	
	// worldStar
	public int[] _worldStar { 
		set{
			Player.worldStar = value;
		}
		get{
			return Player.worldStar;
		}
	}
	
	// giftBox
    public int _giftBox{ 
		set{
			Player.giftBox = value;
		}
		get{
			return Player.giftBox;
		}
	}
	
	// timewarps
	public int _timewarps{ 
		set{
			Player.timewarps = value;
		}
		get{
			return Player.timewarps;
		}
	}
	
	// stageAccrue
	public int _stageAccrue{ 
		set{
			Player.stageAccrue = value;
		}
		get{
			return Player.stageAccrue;
		}
	}

	// keyAccrue
	public long _keyAccrue{ 
		set{
			Player.keyAccrue = value;
		}
		get{
			return Player.keyAccrue;
		}
	}	

	// questCountTime
	public float[] _questCountTime{ 
		set{
			Player.questCountTime = value;
		}
		get{
			return Player.questCountTime;
		}
	}

	// couponUse**
	public bool[] _couponUse{ 
		set{
			Player.couponUse = value;
		}
		get{
			return Player.couponUse;
		}
	}

	// startPackUse
	public bool _startPackUse{ 
		set{
			Player.startPackUse = value;
		}
		get{
			return Player.startPackUse;
		}
	}

	/// <summary>
	/// Replaces every coupon flag with a fresh array of 256 false entries.
	/// </summary>
	public void couonUseNew(){
		Player.couponUse = new bool[256];
	}

	// Leaderboard	
	// touchablesLB
	public long _touchablesLB{ 
		set{
			Player.touchablesLB = value;
		}
		get{
			return Player.touchablesLB;
		}
	}

	public long _bestFloorsLB{ 
		set{
			Player.bestFloorsLB = value;
		}
		get{
			return Player.bestFloorsLB;
		}
	}

	// startPackNewUse
	public int _startPackNewUse{ 
		set{
			Player.startPackNewUse = value;
		}
		get{
			return Player.startPackNewUse;
		}
	}

	// New quest system
	// questNewLevel
	public int[] _questNewLevel { 
		set{
			Player.questNewLevel = value;
		}
		get{
			return Player.questNewLevel;
		}
	}

	public float[] _questNewCountTime{ 
		set{
			Player.questNewCountTime = value;
		}
		get{
			return Player.questNewCountTime;
		}
	}


	//unit number
	// itemCoin
	public int _itemCoin{ 
		set{
			Player.itemCoin = value;
		}
		get{
			return Player.itemCoin;
		}
	}

	// itemMassiveCoin
	public int _itemMassiveCoin { 
		set{
			Player.itemMassiveCoin = value;
		}
		get{
			return Player.itemMassiveCoin;
		}
	}

	// itemSwiftboot
	public int _itemSwiftboot{ 
		set{
			Player.itemSwiftboot = value;
		}
		get{
			return Player.itemSwiftboot;
		}
	}

	// itemWealthDoubler
	public int _itemWealthDoubler{ 
		set{
			Player.itemWealthDoubler = value;
		}
		get{
			return Player.itemWealthDoubler;
		}
	}

	// itemRageBooster
	public int _itemRageBooster{ 
		set{
			Player.itemRageBooster = value;
		}
		get{
			return Player.itemRageBooster;
		}
	}
	

	
	#endregion //Saved Player Data
	
	// The dataset comes from the server and other devices: read PlayerState only
	private class PlayerStateBinder : System.Runtime.Serialization.SerializationBinder
	{
		/// <summary>
		/// Called for the type name found in the stream. Any name other than PlayerState's full
		/// name throws SerializationException carrying that name, which ends the Deserialize call.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if(typeName != typeof(PlayerState).FullName)
				throw new System.Runtime.Serialization.SerializationException(typeName);
			
			return typeof(PlayerState);
		}
	}
	
	// Save data struct
		[Serializable]
	public struct PlayerState{
		public long key;
		public int gem;
		public int nowStage;
		public int nowSubStage;
		public int keyPlus;
		public int attackPlus;
		public int critical;
		public int criProbability;
		public int questGoldPlus;
		public int questTimeDecrease;
		public int questGoldDecrease;
		public int weaponGoldDecrease;
		public int attackTime;
		public int enemyDieGold;
		public int questNumber;
		public int autoQuestNumber;
		public float itemSpeedTime;
		public float itemCoinTime;
		public float itemAttackTime;
		
		public double gold;
		public double attack;
		public double monsterHP;
		public int[] questLevel;
		public int[] treasureLevel;
		public int[] petLevel;
		public int[] weaponNumber;
		public int[][] weaponLevel;
		public int hero;
		public int[] heroLevel;
		public int worldStage;
		public int worldField;
		public long lastLogoutTime;
		
		public double beforeNormalMonsterHP;
		public double beforeBossMonsterHP;
		public int nowSaveStage;
		public int nowSaveBossStage;
		public int[] worldStar;
		public int giftBox;
		
		public int timewarps;
		public int stageAccrue;
		
		public long keyAccrue;
		
		public float[] questCountTime;
		
		public bool[] couponUse;

		public bool startPackUse;

		//Leaderboard
		public long touchablesLB;
		public long bestFloorsLB;

		//New Start Pack
		public int startPackNewUse;

		public int[] questNewLevel;
		public float[] questNewCountTime;

		//Item 
		public int itemCoin;
		public int itemMassiveCoin;
		public int itemSwiftboot;
		public int itemWealthDoubler;
		public int itemRageBooster;
	};
}

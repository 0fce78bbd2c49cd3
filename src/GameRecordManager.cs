/*
 * Keeps lifetime play statistics in one PlayerRecords struct behind a lazily created singleton and
 * stores them in PlayerPrefs under "Records". FileGameRecordSave serializes the struct,
 * base64-encodes it and passes the result through Util.EncryptData. FileGameRecordLoad reverses
 * those steps, or saves the zeroed defaults when nothing is stored. Both paths end with one call
 * to GLS.Inst.AwsAnalyticsMgr.CustomRecordsEveryKnight. The total_ properties read and write
 * single counters and do not save.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public class GameRecordManager
{
	private static GameRecordManager m_Instance = null;
	public static GameRecordManager instance{
		get{
			if(m_Instance == null){
				m_Instance = new GameRecordManager();
			}
			return m_Instance;
		}
	}
	
	/// <summary>
	/// A struct field, so the setters change it in place, and a load swaps in every counter at
	/// once.
	/// </summary>
	private PlayerRecords Records = new PlayerRecords();
	
	#region singletone function
	public GameRecordManager(){
	}
	#endregion //singletone function
	
	#region File Load
	/* =================================
		File Load
	================================= */
	public void FileGameRecordSave(){
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream ms = new MemoryStream();
		
		bf.Serialize(ms, Records);
		PlayerPrefs.SetString("Records", Util.EncryptData(System.Convert.ToBase64String(ms.GetBuffer())));

		// Runs after every save, including the one FileGameRecordLoad makes on a first run, so
		// each load triggers this call exactly once.
		GLS.Inst.AwsAnalyticsMgr.CustomRecordsEveryKnight();
	}
	
	public void FileGameRecordLoad(){
		string _data = PlayerPrefs.GetString("Records");
		
		// PlayerPrefs returns an empty string for a missing key, which sends a first run to the
		// else branch.
		if(!string.IsNullOrEmpty(_data)){
			BinaryFormatter bf = new BinaryFormatter();
			MemoryStream ms = new MemoryStream(System.Convert.FromBase64String(Util.DecryptData(_data)));
			
			Records = (PlayerRecords)bf.Deserialize(ms);

			GLS.Inst.AwsAnalyticsMgr.CustomRecordsEveryKnight();
		}else{
			// Writes a PlayerRecords with every counter at 0, so later loads find stored data.
			FileGameRecordSave();
		}
	}
	#endregion //File Load
	
	
	
	// Data Save, Data Load
	#region Saved Player Data
	/* =================================
		Saved Player Data
	================================= */
	
	//Castles Destroyed
	public int _total_castles{ 
		// Changes stay in memory until FileGameRecordSave is called.
		set{
			Records.total_castles = value;
		}
		get{
			return Records.total_castles;
		}
	}
	
	// Dungeon Floors
	public int _total_floors{ 
		set{
			Records.total_floors = value;
		}
		get{
			return Records.total_floors;
		}
	}

	// Timewarps Earned
	public int _total_tiimewarps{ 
		set{
			Records.total_tiimewarps = value;
		}
		get{
			return Records.total_tiimewarps;
		}
	}

	// Enemies defeated
	public int _total_enemies_defeated{ 
		set{
			Records.total_enemies_defeated = value;
		}
		get{
			return Records.total_enemies_defeated;
		}
	}

	// Bosses defeated
	public int _total_bosses_defeated{ 
		set{
			Records.total_bosses_defeated = value;
		}
		get{
			return Records.total_bosses_defeated;
		}
	}

	// Gold earned From Enemies
	public double _total_gold_enemies{ 
		set{
			Records.total_gold_enemies = value;
		}
		get{
			return Records.total_gold_enemies;
		}
	}

	// Gold earned From Clicks
	public double _total_gold_clicks{ 
		set{
			Records.total_gold_clicks = value;
		}
		get{
			return Records.total_gold_clicks;
		}
	}

	//Key Earned
	public int _total_key_earned{ 
		set{
			Records.total_key_earned = value;
		}
		get{
			return Records.total_key_earned;
		}
	}

	public int _total_gem_earned{
		set{
			Records.total_gem_earned = value;
		}
		get{
			return Records.total_gem_earned;
		}	
	}   	

	public int _total_weapon_upgrades{
		set{
			Records.total_weapon_upgrades = value;
		}
		get{
			return Records.total_weapon_upgrades;
		}
	}

	public int _total_quest_upgrades{
		set{
			Records.total_quest_upgrades = value;
		}
		get{
			return Records.total_quest_upgrades;
		}
	}

	public int _total_soulpower_upgrades{
		set{
			Records.total_soulpower_upgrades = value;
		}
		get{
			return Records.total_soulpower_upgrades;
		}
	}

	public int _total_ads_watched{
		set{
			Records.total_ads_watched = value;
		}
		get{
			return Records.total_ads_watched;
		}
	}

	public int _total_sessions{
		set{
			Records.total_sessions = value;
		}
		get{
			return Records.total_sessions;
		}
	}

	public double _total_time_sessions{
		set{
			Records.total_time_sessions = value;
		}
		get{
			return Records.total_time_sessions;
		}
	}

	
	#endregion //Saved Player Data
	
	
	// Save data struct
		[System.Serializable]
	public struct PlayerRecords{
		/// <summary>
		/// The int counters hold at most 2,147,483,647, while the double totals take fractional and
		/// much larger values.
		/// </summary>
		public int total_castles;
		public int total_floors;
		public int total_tiimewarps;
		public int total_enemies_defeated;
		public int total_bosses_defeated;
		public double total_gold_enemies;
		public double total_gold_clicks;
		public int total_key_earned;
		public int total_gem_earned;
		public int total_weapon_upgrades;
		public int total_quest_upgrades;
		public int total_soulpower_upgrades;
		public int total_ads_watched;
		public int total_sessions;
		public double total_time_sessions;
	};
}

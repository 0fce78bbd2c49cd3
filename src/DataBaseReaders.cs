/*
 * Turns pipe-separated text tables into GameData rows. Each concrete reader calls Format on its
 * target, names its resource path and maps the columns of one line to a form object in MakeData.
 * ReadTable picks the downloaded copy in the temporary cache or the built-in Resources asset,
 * normalises the text and feeds every line to MakeData, stopping at the first row that Add
 * rejects. ReadClient switches the instance to built-in tables only and reuses the subclass's
 * Read, which is how DBReaderManager falls back after a failed read of a downloaded table.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

// db/<name>_Info 테이블을 한 줄씩 MakeData 로 넘기는 리더 (DataBaseReader.cs 와 같은 형식)
public abstract class DBReaderTable<T> : DBReader<T>
{
	public DBReaderTable(T data) : base(data)
	{

	}

	/// <summary>
	/// Once ReadClient sets this, it stays set, so later Read calls on this instance also skip the
	/// cached file.
	/// </summary>
	private bool m_bClient = false;

	public override bool ReadClient(ABManager.AssetLoader loader)
	{
		m_bClient = true;
		return Read(loader);
	}

	// 받은 테이블 (DataManager.WriteDataTableFile) 이 있으면 그것을, 클라이언트는 기본 테이블을 읽는다.
	protected bool ReadTable(string path)
	{
		// Path.GetFileName strips the folder, so db/item_Info becomes <cache>/item_Info.txt, the
		// same name DataManager writes downloaded tables under.
		string file = Application.temporaryCachePath + "/" + Path.GetFileName(path) + ".txt";
		string entry = !m_bClient && File.Exists(file) ? File.ReadAllText(file) : (Resources.Load(path, typeof(TextAsset)) as TextAsset).text;

		entry = entry.Replace("\r\n", "\n");
		// A field that is exactly NULL, between pipes or at a line edge, becomes 0 so the Parse
		// calls accept it. For example 3|NULL|x turns into 3|0|x, while NULLABLE is left alone.
		entry = Regex.Replace(entry, @"(?<=^|\|)NULL(?=\||$)", "0", RegexOptions.Multiline);
		// Blank lines, including a trailing newline, are dropped. Fields are split with None so
		// empty columns keep their positions.
		string[] lines = entry.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < lines.Length; i++)
		{
			// The first false from MakeData ends the read without calling CompleteLoad. A number
			// that doesn't parse throws FormatException rather than returning false.
			if (MakeData(lines[i].Split(new string[] { "|" }, StringSplitOptions.None)) == false)
			{
				return false;
			}
		}

		CompleteLoad();
		return true;
	}

	protected abstract bool MakeData(string[] arr);

	/// <summary>
	/// InvariantCulture makes 1.5 parse with a dot whatever the device locale is.
	/// </summary>
	protected static double ParseDouble(string str)
	{
		return double.Parse(str, CultureInfo.InvariantCulture);
	}
}

public class DBReaderItem : DBReaderTable<DataItem>
{
	public DBReaderItem(DataItem data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		// Without a target the read reports failure, and DBReaderManager then calls ReadClient,
		// which lands here again and fails the same way.
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/item_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormItem data = new DataFormItem();

		// Column order is fixed by the table file: number, state, gem price, icon name.
		data.itemNo     = int.Parse(arr[0]);
		data.state      = int.Parse(arr[1]);
		data.gem        = int.Parse(arr[2]);
		data.iconName   = arr[3];

		return mData.Add(data);
	}
}

public class DBReaderQuest : DBReaderTable<DataQuest>
{
	public DBReaderQuest(DataQuest data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/quest_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormQuest data = new DataFormQuest();

		data.questNo        = int.Parse(arr[0]);
		data.autoQuestGem   = int.Parse(arr[1]);
		// Column 2 is read as a double and narrowed to float.
		data.goldLimitTime  = (float)ParseDouble(arr[2]);
		data.plusGold       = ParseDouble(arr[3]);
		data.plusTotalGold  = ParseDouble(arr[4]);
		data.gold           = ParseDouble(arr[5]);
		data.autoQuestGold  = ParseDouble(arr[6]);
		data.iconName       = arr[7];

		return mData.Add(data);
	}
}

public class DBReaderWeapon : DBReaderTable<DataWeapon>
{
	public DBReaderWeapon(DataWeapon data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/weapon_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormWeapon data = new DataFormWeapon();

		data.weaponNo       = int.Parse(arr[0]);
		data.totalAttack    = ParseDouble(arr[1]);
		data.gold           = ParseDouble(arr[2]);
		data.plusAttack     = ParseDouble(arr[3]);
		data.plusGold       = ParseDouble(arr[4]);
		data.iconName       = arr[5];

		return mData.Add(data);
	}
}

public class DBReaderTreasure : DBReaderTable<DataTreasure>
{
	public DBReaderTreasure(DataTreasure data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/treasure_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormTreasure data = new DataFormTreasure();

		data.treasureNo     = int.Parse(arr[0]);
		data.init           = int.Parse(arr[1]);
		data.state          = int.Parse(arr[2]);
		data.plus           = int.Parse(arr[3]);
		data.consume        = int.Parse(arr[4]);
		data.consumePlus    = int.Parse(arr[5]);
		data.levelLimit     = int.Parse(arr[6]);
		data.iconName       = arr[7];

		return mData.Add(data);
	}
}

public class DBReaderPet : DBReaderTable<DataPet>
{
	public DBReaderPet(DataPet data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/pet_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormPet data = new DataFormPet();

		data.petNo          = int.Parse(arr[0]);
		// As in the hero table, and unlike the item, quest, weapon and treasure tables, the icon
		// name is column 1.
		data.iconName       = arr[1];
		data.gem            = int.Parse(arr[2]);
		data.plus           = int.Parse(arr[3]);
		data.ability        = int.Parse(arr[4]);
		data.limitLevel     = int.Parse(arr[5]);

		return mData.Add(data);
	}
}

public class DBReaderMonster : DBReaderTable<DataMonster>
{
	public DBReaderMonster(DataMonster data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/monster_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormMonster data = new DataFormMonster();

		data.monsterNo      = int.Parse(arr[0]);
		data.monsterHP      = ParseDouble(arr[1]);
		data.monsterGold    = ParseDouble(arr[2]);
		data.bossHP         = ParseDouble(arr[3]);
		data.bossGold       = ParseDouble(arr[4]);

		return mData.Add(data);
	}
}

public class DBReaderHero : DBReaderTable<DataHero>
{
	public DBReaderHero(DataHero data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/hero_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormHero data = new DataFormHero();

		// Only the first two columns are used, and any further ones are ignored.
		data.heroNo         = int.Parse(arr[0]);
		data.iconName       = arr[1];

		return mData.Add(data);
	}
}

public class DBReaderNotice : DBReaderTable<DataNotice>
{
	public DBReaderNotice(DataNotice data) : base(data)
	{

	}

	public override bool Read(ABManager.AssetLoader loader)
	{
		if (mData == null)
		{
			return false;
		}
		mData.Format();
		return ReadTable("db/notice_Info");
	}

	protected override bool MakeData(string[] arr)
	{
		DataFormNotice data = new DataFormNotice();

		// Columns 1 and 2 are kept as raw strings, so a NULL in them has already become 0.
		data.noticeNo       = int.Parse(arr[0]);
		data.noticeImageUrl = arr[1];
		data.noticePath     = arr[2];

		return mData.Add(data);
	}
}

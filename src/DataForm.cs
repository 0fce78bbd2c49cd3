/// <summary>
/// Plain field holders, one per table row, with no behavior of their own: the readers parse text
/// columns into them and hand them to their containers.
/// </summary>
public class DataFormCoupon
{
	public int couponNo;
	public string couponName;
	public int couponReward;
	public int couponKind;
}

public class DataFormField
{
	/// <summary>
	/// DBReaderField.MakeData fills only fieldNo, fieldType and fieldIcon; the other fields here
	/// keep their defaults, 0 or null, unless other code sets them.
	/// </summary>
	public int sortNo;
	public int fieldNo;
	public int fieldType;
	public string fieldName;
	public string fieldIcon;
	public string fieldBossName;
}

public class DataFormGem
{
	public int gemNo;
	public string iconName;
	public float cash;
	public int gemPlus;
	public int keyPlus;
	public string googleCode;
}

public class DataFormHero
{
	public int heroNo;
	public string iconName;
}

public class DataFormItem
{
	public int itemNo;
	public int state;
	public int gem;
	public string iconName;
}

public class DataFormMonster
{
	public int monsterNo;
	/// <summary>
	/// Monster values are doubles, so they can hold amounts far beyond int's range.
	/// </summary>
	public double monsterHP;
	public double monsterGold;
	public double bossHP;
	public double bossGold;
}

public class DataFormNotice
{
	public int noticeNo;
	public string noticeImageUrl;
	public string noticePath;
}

public class DataFormPet
{
	public int petNo;
	public string iconName;
	public int gem;
	public int plus;
	public int ability;
	public int limitLevel;
}

public class DataFormQuest
{
	public int questNo;
	public int autoQuestGem;
	public float goldLimitTime;
	public double plusGold;
	public double plusTotalGold;
	public double gold;
	public double autoQuestGold;
	public string iconName;
}

public class DataFormTreasure
{
	public int treasureNo;
	public int init;
	public int state;
	public int plus;
	public int consume;
	public int consumePlus;
	public int levelLimit;
	public string iconName;
}

public class DataFormWeapon
{
	public int weaponNo;
	public double totalAttack;
	public double gold;
	public double plusAttack;
	public double plusGold;
	public string iconName;
}

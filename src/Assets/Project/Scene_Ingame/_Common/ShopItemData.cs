/*
 * Plain data record with only public fields, defaulting to zero, false or null. It has no
 * behaviour, so any rule about these values lives in the code that fills and reads it.
 */
using UnityEngine;

public class ShopItemData
{
	public bool questUpdate = false;
	public bool playTimeCheck = false;  // 최초 저장한 값이랑 플레이 타임이 다를 경우 실행해줌.
	public int sortNo = 0;
	public int level = 0;
	public int levelLimit = 0;
    public double plusGold = 0;
	public double plusTotalGold = 0;
    public double gold = 0;
    public double autoQuestGold = 0;
	public int autoQuestGem = 0;
    public double attack = 0;
    public double attackPlus = 0;
	public int state = 0;
	public int plusProduct = 0;
	public int product = 0;
	public int plusAbility = 0;
	public int ability = 0;
	public float goldTime = 0;
	public float goldSubTime = 0;
	public float goldCountTime = 0;
	public float goldLimitTime = 0;
	public float cash = 0;
	public string iconName;
	public string googleCode;
	public string couponName;
	public int couponReward = 0;
}

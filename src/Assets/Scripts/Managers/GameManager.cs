/*
 * Builds the shop's item arrays from the loaded GameData tables, one ShopItemData per table row in
 * table order, with a one-based sortNo. SetShopData replaces all seven arrays and calls
 * MakeWeaponItems for the weapons; MakeWeaponItems can also be called on its own to rebuild only
 * weaponItems. Weapon entries take their saved level from GameDataManager, indexed first by the
 * current hero and then by weapon. No other array sets a level.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/GameManager")]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Index i of each array matches row i of its table; each rebuild assigns a new array rather
    /// than changing the old one.
    /// </summary>
    public ShopItemData[] questItems;
    public ShopItemData[] weaponItems;     // 현재 영웅의 무기
    public ShopItemData[] treasureItems;
    public ShopItemData[] itemItems;
    public ShopItemData[] gemItems;
    public ShopItemData[] heroItems;
    public ShopItemData[] couponItems;

    public float m_fTimeScale = 1f;        // 성 보스 슬로우 모션 전의 timeScale
    public string ID = string.Empty;       // 페이스북 유저 ID

    // 설명: 테이블(GameData)로 상점 데이터를 만든다. (레벨은 0, 무기만 현재 영웅의 레벨)
    public void SetShopData()
    {
        List<DataFormQuest> quests = GameData.Instance.mQuests.ToList();
        questItems = new ShopItemData[quests.Count];
        for (int i = 0; i < quests.Count; i++)
        {
            // sortNo is i + 1, so the first quest row gets 1; only the quest fields listed here
            // are copied.
            ShopItemData item = NewItem(i, quests[i].iconName);
            item.gold = quests[i].gold;
            item.plusGold = quests[i].plusGold;
            item.plusTotalGold = quests[i].plusTotalGold;
            item.goldLimitTime = quests[i].goldLimitTime;
            item.autoQuestGold = quests[i].autoQuestGold;
            item.autoQuestGem = quests[i].autoQuestGem;
            questItems[i] = item;
        }

        MakeWeaponItems();

        List<DataFormTreasure> treasures = GameData.Instance.mTreasures.ToList();
        treasureItems = new ShopItemData[treasures.Count];
        for (int i = 0; i < treasures.Count; i++)
        {
            ShopItemData item = NewItem(i, treasures[i].iconName);
            item.state = treasures[i].state;
            // init and plus go into ability and plusAbility, and consume and consumePlus go into
            // product and plusProduct; the same ShopItemData fields mean different things for each
            // item kind.
            item.ability = treasures[i].init;
            item.plusAbility = treasures[i].plus;
            item.product = treasures[i].consume;
            item.plusProduct = treasures[i].consumePlus;
            item.levelLimit = treasures[i].levelLimit;
            treasureItems[i] = item;
        }

        List<DataFormItem> items = GameData.Instance.mItems.ToList();
        itemItems = new ShopItemData[items.Count];
        for (int i = 0; i < items.Count; i++)
        {
            ShopItemData item = NewItem(i, items[i].iconName);
            item.state = items[i].state;
            item.product = items[i].gem;
            itemItems[i] = item;
        }

        List<DataFormGem> gems = GameData.Instance.mGems.ToList();
        gemItems = new ShopItemData[gems.Count];
        for (int i = 0; i < gems.Count; i++)
        {
            ShopItemData item = NewItem(i, gems[i].iconName);
            item.cash = gems[i].cash;
            // For gems, plusProduct holds gemPlus and plusAbility holds keyPlus, reusing fields
            // that hold other values for treasures.
            item.plusProduct = gems[i].gemPlus;
            item.plusAbility = gems[i].keyPlus;
            item.googleCode = gems[i].googleCode;
            gemItems[i] = item;
        }

        List<DataFormHero> heros = GameData.Instance.mHeros.ToList();
        heroItems = new ShopItemData[heros.Count];
        for (int i = 0; i < heros.Count; i++)
        {
            heroItems[i] = NewItem(i, heros[i].iconName);
        }

        List<DataFormCoupon> coupons = GameData.Instance.mCoupons.ToList();
        couponItems = new ShopItemData[coupons.Count];
        for (int i = 0; i < coupons.Count; i++)
        {
            // Coupons have no icon, and the coupon kind is stored in state.
            ShopItemData item = NewItem(i, null);
            item.couponName = coupons[i].couponName;
            item.couponReward = coupons[i].couponReward;
            item.state = coupons[i].couponKind;
            couponItems[i] = item;
        }
    }

    // 설명: 현재 영웅(GameDataManager._hero)의 무기 리스트. 저장 데이터가 있으면 그 레벨을 적용한다.
    public void MakeWeaponItems()
    {
        List<DataFormWeapon> weapons = GameData.Instance.mWeapons.ToList();
        // When this is null, every weapon keeps its table price and attack and sets no level.
        int[][] weaponLevel = GameDataManager.instance._weaponLevel;

        weaponItems = new ShopItemData[weapons.Count];
        for (int i = 0; i < weapons.Count; i++)
        {
            ShopItemData item = NewItem(i, weapons[i].iconName);
            item.attack = weapons[i].totalAttack;
            item.attackPlus = weapons[i].plusAttack;
            item.gold = weapons[i].gold;
            item.plusGold = weapons[i].plusGold;

            if (weaponLevel != null)
            {
                // WeaponShopList 구입과 같이: 레벨마다 비용 + plusGold, 2레벨부터 공격력 + attackPlus
                item.level = weaponLevel[GameDataManager.instance._hero][i];
                item.gold += item.plusGold * item.level;
                if (item.level > 1)
                    item.attack += item.attackPlus * (item.level - 1);
            }
            weaponItems[i] = item;
        }
    }

    private ShopItemData NewItem(int index, string iconName)
    {
        ShopItemData item = new ShopItemData();
        item.sortNo = index + 1;
        item.iconName = iconName;
        return item;
    }
}

// PopupManager.CreatePopup 에서 만드는 팝업 종류
public enum PopupType
{
    /// <summary>
    /// Members are numbered from zero in this order, so inserting one anywhere but the end
    /// renumbers every later member.
    /// </summary>
    Alert,
    Confirm,
    TimeWarp,
    Hero,
    Option,
    OfflineGold,
    GemBuy,
    QuestTutorial,
    WeaponTutorial,
    TreasureTutorial,
    WorldMapTutorial,
    Facebook,
    GiftBox,
    TutorialStep,
    Coupon,
    Stats,
    HeroUnlock,
    CouponSuccess,
    LuckyBonus,
    AdFairy,
    TimeWarpKey
}

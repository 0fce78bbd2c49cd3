/*
 * Records analytics events as formatted strings in m_Events instead of sending them, one string
 * per call. Each string is either a snapshot of GameRecordManager's running totals or a completed
 * purchase. The list only grows; nothing here clears it.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/AmazonMobileAnalytics")]
/// <summary>
/// 아마존 모바일 애널리틱스. 보내지 않고 이벤트를 m_Events 에 기록한다.
/// </summary>
public class AmazonMobileAnalytics : MonoBehaviour
{
	public List<string> m_Events = new List<string>();

	// 플레이어 기록 (GameRecordManager)
	public void CustomRecordsEveryKnight()
	{
		GameRecordManager r = GameRecordManager.instance;
		m_Events.Add(string.Format("EveryKnightRecords castles={0} floors={1} timewarps={2} enemies={3} bosses={4} goldEnemies={5} goldClicks={6} keys={7} gems={8} weaponUpgrades={9} questUpgrades={10} soulpowerUpgrades={11} adsWatched={12} sessions={13} sessionTime={14}",
			r._total_castles, r._total_floors, r._total_tiimewarps, r._total_enemies_defeated, r._total_bosses_defeated, r._total_gold_enemies, r._total_gold_clicks,
			r._total_key_earned, r._total_gem_earned, r._total_weapon_upgrades, r._total_quest_upgrades, r._total_soulpower_upgrades, r._total_ads_watched, r._total_sessions, r._total_time_sessions));
	}

	// 구글 결제 완료 (소모 후)
	public void MonetizationEveryKnight(string productId, string purchaseToken, float cash)
	{
		// The quantity is always 1 and the store always GooglePlay; the price is formatted with
		// the current culture's number format.
		m_Events.Add(string.Format("Monetization product={0} quantity=1 price={1} transaction={2} store=GooglePlay", productId, cash, purchaseToken));
	}
}

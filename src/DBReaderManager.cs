/*
 * Builds a list of table readers over GameData's collections and runs them as a coroutine, one
 * reader per frame, updating a percentage and calling onLoadComplete after the last. Prepare must
 * run before Load or LoadClient, because it fills m_Readers and resets progress. LoadClient reads
 * only the built-in tables, while Load tries each downloaded table first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 에셋번들 관리 (테이블은 Resources 에서 읽으므로 로더만 넘겨준다)
public class ABManager
{
	public class AssetLoader
	{
	}
}

public interface IDBReader
{
	bool Read(ABManager.AssetLoader loader);
	bool ReadClient(ABManager.AssetLoader loader);
}

// GameData 의 테이블을 한 프레임에 하나씩 읽는다
public class DBReaderManager : MonoBehaviour
{
	public delegate void LoadCompleteHandler();
	public LoadCompleteHandler onLoadComplete;

	List<IDBReader> m_Readers = new List<IDBReader>();
	ABManager.AssetLoader m_Loader = new ABManager.AssetLoader();
	int m_nProgress = 0;

	public int progress
	{
		get { return m_nProgress; }
	}

	public void Prepare()
	{
		GameData data = GameData.Instance;

		m_Readers.Clear();
		m_Readers.Add(new DBReaderItem(data.mItems));
		m_Readers.Add(new DBReaderQuest(data.mQuests));
		m_Readers.Add(new DBReaderWeapon(data.mWeapons));
		m_Readers.Add(new DBReaderTreasure(data.mTreasures));
		m_Readers.Add(new DBReaderPet(data.mPets));
		m_Readers.Add(new DBReaderGem(data.mGems));
		m_Readers.Add(new DBReaderMonster(data.mMonsters));
		m_Readers.Add(new DBReaderHero(data.mHeros));
		m_Readers.Add(new DBReaderField(data.mFields));
		m_Readers.Add(new DBReaderNotice(data.mNotices));
		m_Readers.Add(new DBReaderCoupon(data.mCoupons));
		m_nProgress = 0;
	}

	public IEnumerator Load()
	{
		return LoadAll(false);
	}

	public IEnumerator LoadClient()
	{
		return LoadAll(true);
	}

	IEnumerator LoadAll(bool client)
	{
		for (int i = 0; i < m_Readers.Count; i++)
		{
			if (client)
				m_Readers[i].ReadClient(m_Loader);
			else if (!m_Readers[i].Read(m_Loader))
				m_Readers[i].ReadClient(m_Loader);		// 받은 테이블을 읽지 못하면 기본 테이블

			// This is the integer percent of readers done. With 11 readers, the first gives 100/11
			// = 9 and the last gives 100.
			m_nProgress = (i + 1) * 100 / m_Readers.Count;
			yield return null;
		}

		// With no readers the loop is skipped, so the callback fires on the coroutine's first
		// step.
		if (onLoadComplete != null)
		{
			onLoadComplete();
		}
	}
}

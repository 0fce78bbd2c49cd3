/*
 * Lazily creates one persistent object that owns the game's data tables, starts loading them, and
 * loads images through a local cache. The Instance getter builds the object and empty tables on
 * first use. Load or LoadClient adds a DBReaderManager, hooks DbLoadComplete and runs the reader's
 * coroutine. Until completion, progress reads that reader; completion then flips isLoaded and
 * removes the reader. LoadImageFromCash is a coroutine that shares one download among all textures
 * asking for the same file name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class GameData : MonoBehaviour {
    private static GameData _instance;
    public static GameData Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as missing, so a new
            // object with fresh empty tables is made in that case too.
            if (_instance == null)
            {
                GameObject go = new GameObject("GameData");
                _instance = go.AddComponent<GameData>();
                _instance.MakeDefault();
            }

            return _instance;
        }
    }
    bool _isLoaded = false;
    #region ObjectData
    public DataItem mItems;
    public DataQuest mQuests;
    public DataWeapon mWeapons;
    public DataTreasure mTreasures;
    public DataPet mPets;
    public DataGem mGems;
    public DataMonster mMonsters;
    public DataHero mHeros;
    public DataField mFields;
    public DataNotice mNotices;
    public DataCoupon mCoupons;
    #endregion
    DBReaderManager mReader;
    private Dictionary<string, List<UITexture>> nowLoading = new Dictionary<string, List<UITexture>>();

    // Use this for initialization
    void Start () {
        // Runs on Start, so the object survives scene changes only once its Start has run.
        DontDestroyOnLoad(gameObject);
    }

    #region

    void MakeDefault()
    {
        _isLoaded = false;

        mItems = new DataItem();
        mQuests = new DataQuest();
        mWeapons = new DataWeapon();
        mTreasures = new DataTreasure();
        mPets = new DataPet();
        mGems = new DataGem();
        mMonsters = new DataMonster();
        mHeros = new DataHero();
        mFields = new DataField();
        mNotices = new DataNotice();
        mCoupons = new DataCoupon();
    }

    public void Format()
    {
        MakeDefault();
    }
    #endregion
    public bool isLoaded
    {
        get { return _isLoaded;            }
    }

    public int progress
    {
        // Returns 0 before any load starts and after completion, because DbLoadComplete clears
        // mReader.
        get { if (mReader == null)
                  return 0;
            return mReader.progress;
        }
    }
    //로드 함수
    public void Load()
    {
        LoadDB();
    }

    void LoadDB()
    {
        // Once loading has finished, further calls do nothing.
        if (_isLoaded) return;

        mReader = gameObject.AddComponent<DBReaderManager>();
        mReader.Prepare();
        _isLoaded = false;

        // Must be set before StartCoroutine, which runs the loader up to its first yield right
        // away.
        mReader.onLoadComplete = DbLoadComplete;

        StartCoroutine(mReader.Load());
    }
    //로드 함수
    public void LoadClient()
    {
        LoadDBClient();
    }
    
    void LoadDBClient()
    {
        if (_isLoaded) return;
        
        mReader = gameObject.AddComponent<DBReaderManager>();
        mReader.Prepare();
        _isLoaded = false;
        
        mReader.onLoadComplete = DbLoadComplete;
        
        StartCoroutine(mReader.LoadClient());
    }

    void DbLoadComplete()
    {
        _isLoaded = true;
        Destroy(mReader);
        mReader = null;

        // Any start type other than None is switched to FacebookLogin once the data is ready.
        if (DataManager.GetClass().m_nCurrentStartType != DataManager.UpdateType.None)
        {
            DataManager.GetClass().m_nCurrentStartType = DataManager.UpdateType.FacebookLogin;
        }
    }

    public IEnumerator LoadImageFromCash(string url, UITexture texture)
    {
        if (url == string.Empty || texture == null) yield break;

        string fileName = System.IO.Path.GetFileName(url);
        // A URL ending in /icons/a.png gives the key and cache file name a.png, so URLs that share
        // a final name share one cache entry.
        if (fileName == string.Empty) yield break;

        // 이미 다운로드중인 이미지 같은 것에 대해 텍스쳐들을 다운로드가 완료된뒤 모두 셋팅해줌.
        if (nowLoading.ContainsKey(fileName))
        {
            // The coroutine already loading this name will set this texture too.
            nowLoading[fileName].Add(texture);
            yield break;
        }

        nowLoading[fileName] = new List<UITexture>();
        nowLoading[fileName].Add(texture);
        
        string prefix = "file://";

        WWW www = new WWW(prefix + Application.temporaryCachePath + "/" + fileName);
        yield return www;

        if (www.error != null)
        {
            www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                // Removing the key lets a later call retry; the queued textures keep whatever
                // texture they had.
                nowLoading.Remove(fileName);
                yield break;
            }

            // 캐쉬 폴더에 저장
            System.IO.File.WriteAllBytes(Application.temporaryCachePath + "/" + fileName, www.bytes);
        }

        // 텍스쳐 셋팅
        foreach(UITexture t in nowLoading[fileName])
        {
            // Skips textures destroyed while the download ran.
            if (t != null && t.gameObject != null)
                t.mainTexture = www.texture;
        }

        // 텍스쳐 셋팅 후 다운로드중인 유니티 texture 중 리스트에서 제거.
        nowLoading.Remove(fileName);
    }
}

/*
 * Drives popups created by type through staged calls to LoadPopup, LateLoadPopup, UpdatePopup and
 * UpdateGUI, one stage per frame. ShowPopup builds the popup and queues it in the created set, or
 * in the delayed set until a coroutine moves it there; Update and OnGUI then advance it. Each
 * stage is a dictionary used as a set, with the popup as both key and value. A popup briefly sits
 * in two adjacent sets: finding it still in the earlier set tells the next stage to clear that
 * entry and wait one more pass before advancing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("Project/Global/Managers/PopupManager")]
public class PopupManager : MonoBehaviour
{
    /// <summary>
    /// Start allocates every set, so Start must run before any ShowPopup or DestroyPopup call.
    /// </summary>
    private Dictionary<PopupBase, PopupBase> m_PopupCreatedList;
    private Dictionary<PopupBase, PopupBase> m_PopupLoadedList;
    private Dictionary<PopupBase, PopupBase> m_PopupLateLoadedList;
    /// <summary>
    /// Popups past LateLoadPopup; they get UpdatePopup each Update, UpdateGUI in OnGUI, and the
    /// pause and quit callbacks.
    /// </summary>
    private Dictionary<PopupBase, PopupBase> m_PopupUpdateList;
    private Dictionary<PopupBase, PopupBase> m_PopupDelayedList;    // 지연 시간을 기다리는 popup

    void Start()
    {
        m_PopupCreatedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupLateLoadedList = new Dictionary<PopupBase, PopupBase>();
        m_PopupUpdateList = new Dictionary<PopupBase, PopupBase>();
        m_PopupDelayedList = new Dictionary<PopupBase, PopupBase>();
    }

    /// <summary>
    /// Trace for one popup P shown before frame 1. Frame 1: P.LoadPopup runs and P leaves the
    /// created set. Frame 2: P.LateLoadPopup runs and P leaves the loaded set. Frame 3: P joins the
    /// update set and gets its first UpdatePopup, and OnGUI clears its late-loaded entry.
    /// </summary>
    void Update()
    {
        if (m_PopupCreatedList.Count > 0)
        {
            LoadPopup();
        }

        // Created must count here too, because clearing a popup's created entry is LateLoadPopup's
        // job in the same Update that loaded it.
        if (m_PopupCreatedList.Count > 0 || m_PopupLoadedList.Count > 0)
        {
            LateLoadPopup();
        }

        // Late-loaded must count even when nothing is updating yet, because the move into the
        // update set happens inside UpdatePopup.
        if (m_PopupLateLoadedList.Count > 0 || m_PopupUpdateList.Count > 0)
        {
            UpdatePopup();
        }
    }

    void OnGUI()
    {
        if (m_PopupUpdateList.Count > 0)
        {
            UpdateGUI();
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Only popups already in the update set hear about pause; popups still loading or delayed
        // do not.
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popup.OnApplicationPause(pause);
        }
    }

    void OnApplicationQuit()
    {
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popup.OnApplicationQuit();
        }
    }

    // 호출(외부):   ShowPopup -> [PopupBase] 추가:m_PopupCreatedList -> 기타 조건 체크 -> CreatePopup -> LoadPopup -> LateLoadPopup -> UpdatePopup -> [PopupBase] 삭제:m_PopupCreatedList
    // 호출(내부):   ShowPopup -> 기타 조건 체크 -> CreatePopup -> LoadPopup -> LateLoadPopup -> UpdatePopup 
    public PopupBase ShowPopup(PopupType type)
    {
        // Dictionary.Add throws if newPopup is null or already present. The popup is returned
        // before any lifecycle call, so the caller can set it up before LoadPopup runs in a later
        // Update.
        PopupBase newPopup = CreatePopup(type);
        m_PopupCreatedList.Add(newPopup, newPopup);

        return newPopup;
    }

    // 설명:   특정 시간 이후 열리는 popup
    public PopupBase ShowPopup(PopupType type, float delayTime)
    {
        PopupBase newPopup = CreatePopup(type);
        // Kept out of the created set, so Update ignores the popup until PopupDelayer moves it
        // over.
        m_PopupDelayedList.Add(newPopup, newPopup);
        StartCoroutine(PopupDelayer(newPopup, delayTime));

        return newPopup;
    }

    public void DestroyPopup(PopupBase popup)
    {
        // Removing a delayed popup here makes PopupDelayer's Remove return false, so a popup
        // destroyed during its delay never enters the created set.
        m_PopupDelayedList.Remove(popup);
        if (m_PopupCreatedList.ContainsKey(popup) || m_PopupLoadedList.ContainsKey(popup) ||
            m_PopupLateLoadedList.ContainsKey(popup) || m_PopupUpdateList.ContainsKey(popup))
        {
            // A popup found only in the created set has not been loaded, so it is dropped without
            // its own DestroyPopup. From the loaded stage onward, the popup's DestroyPopup runs
            // after it leaves every set.
            m_PopupCreatedList.Remove(popup);
            if (m_PopupLoadedList.ContainsKey(popup) || m_PopupLateLoadedList.ContainsKey(popup) ||
                m_PopupUpdateList.ContainsKey(popup))
            {
                m_PopupLoadedList.Remove(popup);
                m_PopupLateLoadedList.Remove(popup);
                m_PopupUpdateList.Remove(popup);
                popup.DestroyPopup();
            }
        }
    }

    public bool HasPopup()
    {
        // Delayed popups are not counted, so this is false while the only pending popups are still
        // waiting out their delay.
        int totalPopup = m_PopupCreatedList.Count + m_PopupLoadedList.Count + m_PopupLateLoadedList.Count + m_PopupUpdateList.Count;
        return (totalPopup > 0);
    }

    public void DestroyAllPopup()
    {
        // Keys are copied first because DestroyPopup removes from these dictionaries, and changing
        // a Dictionary while enumerating it throws. A popup in two adjacent sets is listed twice;
        // the second DestroyPopup finds it nowhere and does nothing.
        List<PopupBase> list = new List<PopupBase>();

        foreach (PopupBase popup in m_PopupCreatedList.Keys)
        {
            list.Add(popup);
        }
        foreach (PopupBase popup in m_PopupLoadedList.Keys)
        {
            list.Add(popup);
        }
        foreach (PopupBase popup in m_PopupLateLoadedList.Keys)
        {
            list.Add(popup);
        }
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            list.Add(popup);
        }
        foreach (PopupBase popup in m_PopupDelayedList.Keys)
        {
            list.Add(popup);
        }
        foreach (PopupBase popup in list)
        {
            DestroyPopup(popup);
        }
    }

    private PopupBase CreatePopup(PopupType type)
    {
        // A PopupType with no case below returns null.
        PopupBase popup = null;
        switch (type)
        {
            case PopupType.Alert:
                popup = new AlertPopup();
                break;
            case PopupType.Confirm:
                popup = new ConfirmPopup();
                break;
            case PopupType.TimeWarp:
                popup = new TimeWarpPopup();
                break;
            case PopupType.Hero:
                popup = new HeroPopup();
                break;
            case PopupType.Option:
                popup = new OptionPopup();
                break;
            case PopupType.OfflineGold:
                popup = new OfflineGoldPopup();
                break;
            case PopupType.GemBuy:
                popup = new GemBuyPopup();
                break;
            case PopupType.QuestTutorial:
                popup = new QuestTutorialPopup();
                break;
            case PopupType.WeaponTutorial:
                popup = new WeaponTutorialPopup();
                break;
            case PopupType.TreasureTutorial:
                popup = new TreasureTutorialPopup();
                break;
            case PopupType.WorldMapTutorial:
                popup = new WorldMapTutorialPopup();
                break;
            case PopupType.Facebook:
                popup = new FacebookPopup();
                break;
            case PopupType.GiftBox:
                popup = new GiftBoxPopup();
                break;
            case PopupType.TutorialStep:
                popup = new TutorialStepPopup();
                break;
            case PopupType.Coupon:
                popup = new CouponPopup();
                break;
            case PopupType.Stats:
                popup = new StatsPopup();
                break;
            case PopupType.HeroUnlock:
                popup = new HeroUnlockPopup();
                break;
            case PopupType.CouponSuccess:
                popup = new CouponSuccessPopup();
                break;
            case PopupType.LuckyBonus:
                popup = new LuckyBonusPopup();
                break;
            case PopupType.AdFairy:
                popup = new AdFairyPopup();
                break;
            case PopupType.TimeWarpKey:
                popup = new TimeWarpKeytPopup();
                break;
        }

        return popup;
    }

    private void LoadPopup()
    {
        // Each popup is loaded once, because LateLoadPopup removes it from the created set in the
        // same Update.
        foreach (PopupBase popup in m_PopupCreatedList.Keys)
        {
            popup.LoadPopup();
            m_PopupLoadedList.Add(popup, popup);
        }

        // 삭제는 LateLoadPopup의 역할로 변경.
    }

    private void LateLoadPopup()
    {
        foreach (PopupBase popup in m_PopupLoadedList.Keys)
        {
            // A popup still in the created set was loaded during this Update. It only loses its
            // created entry here, and LateLoadPopup runs for it on the next frame.
            if (m_PopupCreatedList.ContainsKey(popup))
            {
                m_PopupCreatedList.Remove(popup);
            }
            else
            {
                popup.LateLoadPopup();
                m_PopupLateLoadedList.Add(popup, popup);
            }
        }

        // 삭제는 UpdatePopup의 역할로 변경.
    }

    private void UpdatePopup()
    {
        foreach (PopupBase popup in m_PopupLateLoadedList.Keys)
        {
            // Still being in the loaded set means LateLoadPopup ran on it this frame, so only that
            // entry is cleared; the move to the update set comes on the next pass.
            if (m_PopupLoadedList.ContainsKey(popup))
            {
                m_PopupLoadedList.Remove(popup);
            }
            else
            {
                m_PopupUpdateList.Add(popup, popup);
            }
        }

        // This includes popups added just above, so a popup's first UpdatePopup comes in the same
        // Update it joins the update set.
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            popup.UpdatePopup();
        }
    }

    private void UpdateGUI()
    {
        foreach (PopupBase popup in m_PopupUpdateList.Keys)
        {
            // The first OnGUI pass after a popup joins the update set only clears its late-loaded
            // entry, and UpdateGUI starts on the following pass. OnGUI can run several times per
            // frame, so that can be the same frame.
            if (m_PopupLateLoadedList.ContainsKey(popup))
            {
                m_PopupLateLoadedList.Remove(popup);
            }
            else
            {
                popup.UpdateGUI();
            }
        }
    }

    private IEnumerator PopupDelayer(PopupBase popup, float delayTime)
    {
        // WaitForSeconds counts scaled game time, so the wait follows Time.timeScale.
        yield return new WaitForSeconds(delayTime);

        // Remove returns false if DestroyPopup already took the popup out, and then it is never
        // shown.
        if (m_PopupDelayedList.Remove(popup))
            m_PopupCreatedList.Add(popup, popup);
    }
}

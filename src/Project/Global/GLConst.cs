/*
 * Groups app-wide constants: frame rate, reference UI size, list drag threshold, version values,
 * store and data URLs, data-table indices and language codes.
 */
using UnityEngine;

/// <summary>
/// 글로벌 상수 선언.
/// </summary>
public class GLConst
{
    public const int TARGET_FRAME_RATE = 60;

    public const int UI_DEFAULT_WIDTH = 720;
    public const int UI_DEFAULT_HEIGHT = 1280;

    public const int LISTUI_DRAG_SENS = 5;

    public const string CLIENT_VERSION = "Ver.1.00.00";

    public const string MARKET_URL = "market://details?id=com.example.app";

	public const string DATATABLE_IP= "https://data.example";

    /// <summary>
    /// These two are static fields rather than const, so other code can change them at runtime.
    /// </summary>
    public static int g_nClientVersion = 100;
    public static int g_nAppVersion = 104;

    /// <summary>
    /// Table indices run from 0 to 8 with no gaps.
    /// </summary>
    public const int DB_QUEST = 0;
    public const int DB_WEAPON = 1;
    public const int DB_TREASURE = 2;
    public const int DB_ITEM = 3;
    public const int DB_GEM = 4;
    public const int DB_HERO = 5;
    public const int DB_FIELD = 6;
    public const int DB_NOTICE = 7;
    public const int DB_COUPON = 8;

    /// <summary>
    /// Language codes run from 0 to 7.
    /// </summary>
    public const int L_ENGLISH = 0;
    public const int L_SPANISH = 1;
    public const int L_PORTUGUESE = 2;
    public const int L_JAPANESE = 3;
    public const int L_TAIWANESE = 4;
    public const int L_CHINESE = 5;
    public const int L_THAI = 6;
    public const int L_INDONESIA = 7;
}

/*
 * Static helpers whose only shared state is the fixed XOR key. Save strings are XORed and then
 * Base64-encoded, numbers become short display text, and effects are spawned from Resources.
 * DataVO.UtilExtension only forwards to Util so that double and float values can call the
 * formatters as extension methods.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Text;

public static class Util
{
	private const string EFFECT_RES_PATH = "Prefabs/Effect/";
	private static readonly byte[] m_CryptKey = Encoding.UTF8.GetBytes("EveryKnight");

	// 저장 데이터 암호화 / 복호화 (XOR + Base64)
	public static string EncryptData(string data)
	{
		return Convert.ToBase64String(CryptBytes(Encoding.UTF8.GetBytes(data)));
	}

	public static string DecryptData(string data)
	{
		return Encoding.UTF8.GetString(CryptBytes(Convert.FromBase64String(data)));
	}

	/// <summary>
	/// XORs the array in place with the key repeated along it; applying it twice restores the
	/// bytes, so encryption and decryption share it. Text that is not valid Base64 makes
	/// DecryptData throw FormatException.
	/// </summary>
	static byte[] CryptBytes(byte[] arr)
	{
		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] ^= m_CryptKey[i % m_CryptKey.Length];
		}
		return arr;
	}

	// 오늘 날짜 yyyyMMdd
	public static int GetNowDate()
	{
		DateTime now = DateTime.Now;
		// Year*10000 + Month*100 + Day makes the numeric order of the results match date order.
		return now.Year * 10000 + now.Month * 100 + now.Day;
	}

	// min 이상 max 미만
	public static int GetRand(int min, int max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	/// <summary>
	/// Unlike the int overload, Unity's float Range includes max.
	/// </summary>
	public static float GetRand(float min, float max)
	{
		return UnityEngine.Random.Range(min, max);
	}

	// 골드 표시: 1000 미만은 정수, 이상은 소수 한자리 + 단위 (1.2A = 1,200  1.2B = 1,200,000 ... Z)
	public static string DoubleToStringPrint(double value)
	{
		if (value < 1000)
		{
			return Math.Floor(value).ToString("0", CultureInfo.InvariantCulture);
		}

		int unit = 0;
		// Example: 1,234,567 is divided twice to 1.234567 with unit 2, giving "1.2B"; 999,999
		// gives "999.9A", because the tenths are truncated, not rounded. The 0.0001 keeps a
		// product that lands just below a whole tenth from losing it. The loop stops at 26
		// divisions (Z), so larger values print with more than three integer digits.
		while (value >= 1000 && unit < 26)
		{
			value /= 1000;
			unit++;
		}
		return (Math.Floor(value * 10 + 0.0001) / 10).ToString("0.0", CultureInfo.InvariantCulture) + (char)('A' + unit - 1);
	}

	// 시간 표시: 1:05:03 / 05:03
	public static string NumberToDate(double seconds)
	{
		// Seconds are rounded up first: 3723.2 becomes 3724 and prints "1:02:04", and 59.5 prints
		// "01:00".
		long t = (long)Math.Ceiling(seconds);
		if (t >= 3600)
		{
			return string.Format("{0}:{1:00}:{2:00}", t / 3600, t / 60 % 60, t % 60);
		}
		return string.Format("{0:00}:{1:00}", t / 60, t % 60);
	}

	// 이펙트 프리팹(Resources/Prefabs/Effect/<name>)을 parent 밑에 생성
	public static GameObject MakeEffectFX(string name, GameObject parent)
	{
		// Resources.Load gives null for a missing prefab, and Instantiate then throws.
		GameObject fx = UnityEngine.Object.Instantiate(Resources.Load(EFFECT_RES_PATH + name)) as GameObject;
		fx.transform.parent = parent.transform;
		return fx;
	}

	public static string MakePlayerGUID()
	{
		return Guid.NewGuid().ToString("N");
	}
}

namespace DataVO
{
	public static class UtilExtension
	{
		public static string DoubleToStringPrint(this double value)
		{
			return Util.DoubleToStringPrint(value);
		}

		public static string NumberToDate(this float seconds)
		{
			return Util.NumberToDate(seconds);
		}
	}
}

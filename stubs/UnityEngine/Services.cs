// Stands in for the Unity engine's static services on an Android phone: Application, Time, Input, PlayerPrefs, Screen, SystemInfo, Handheld, Debug, the Java bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's static services with fixed values and empty bodies, taking time, input and
	/// paths from Host.
	/// </summary>
	public enum RuntimePlatform { OSXEditor = 0, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { Chinese = 6, English = 10, Indonesian = 20, Japanese = 22, Portuguese = 28, Spanish = 34, Thai = 36, ChineseSimplified = 40, ChineseTraditional = 41 }
	public enum KeyCode { Escape = 27 }

	public static class Application
	{
		/// <summary>
		/// Here these are always Android and English, whatever the machine, whereas Unity reports
		/// the real platform and language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static string persistentDataPath { get; internal set; }
		public static string temporaryCachePath { get; internal set; }
		public static int targetFrameRate { get; set; }
		public static void Quit() { Host.QuitRequested = true; }
		public static void OpenURL(string url) { Host.Shown.Add("open url: " + url); }
		public static void ExternalEval(string script) { }
		// 빈 화면: PNG 서명만 있는 파일을 쓴다 (안드로이드는 파일 이름만 주면 persistentDataPath 아래).
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return Host.s_Delta; } }
		public static float realtimeSinceStartup { get { return (float)Host.s_Real; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
	}

	// 값은 바뀔 때마다 persistentDataPath/playerprefs.txt 에 "형식\t키\t값" 한 줄씩 저장된다.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string FilePath { get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		public static int GetInt(string key, int defaultValue = 0) { return s_Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return s_Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		/// <summary>
		/// Each set writes the file at once, whereas Unity writes on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { s_Values[key] = value; Save(); }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; Save(); }

		static void Save()
		{
			if (FilePath == null) return;
			File.WriteAllLines(FilePath, s_Values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" + Esc(kv.Key) + "\t"
				+ Esc(kv.Value.ToString())));
		}

		internal static void Load()
		{
			s_Values.Clear();
			if (!File.Exists(FilePath)) return;
			foreach (var p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
			{
				var v = Unesc(p[2]);
				s_Values[Unesc(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }
		static string Unesc(string s) { return Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value); }
	}

	public static class Screen { public static int sleepTimeout { get; set; } }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class SystemInfo
	{
		public static bool supportsVibration { get { return true; } }
	}

	public static class Handheld { public static void Vibrate() { } }

	/// <summary>
	/// Log does nothing, unlike Unity, which writes the message to the console.
	/// </summary>
	public static class Debug { public static void Log(object message) { } }

	// 안드로이드 자바 호출: 기기 쪽이 없으니 기본값을 돌려준다.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
	}

	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}

// Stands in for the Unity player's host side: resets the blank scene, runs simulated frames, delivers keys, pause and quit;
// with a server folder, this machine stands in for the game's servers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		internal const float Step = 1f / 60f;
		internal static readonly List<GameObject> s_Roots = new List<GameObject>();
		internal static int s_Frame;
		internal static double s_Time, s_Real;
		internal static float s_Delta = Step;
		static HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();

		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested { get; internal set; }
		// 게임 밖에 보인 것: 연 URL, 플랫폼 UI (플레이어가 찍는다)
		public static List<string> Shown { get; } = new List<string>();
		// WWW 가 http(s)://HOST/PATH 를 ServerPath/HOST/PATH 에서 읽는다 (null: 실제 요청)
		public static string ServerPath { get; private set; }
		public static IEnumerable<GameObject> Roots { get { return s_Roots.ToArray(); } }

		public static void Reset(string persistentDataPath, string serverPath = null, int seed = 0)
		{
			foreach (var g in s_Roots) Loop.MarkDead(g);
			s_Roots.Clear();
			Resources.Clear();
			Loop.Clear();
			s_Frame = 0; s_Time = s_Real = 0; s_Delta = Step;
			Time.timeScale = 1f;
			s_Keys.Clear(); Input.s_Down.Clear();
			Shown.Clear(); QuitRequested = false;
			ServerPath = serverPath;
			Random.Seed(seed);
			Application.persistentDataPath = persistentDataPath;
			Application.temporaryCachePath = Path.Combine(persistentDataPath, "cache");
			Directory.CreateDirectory(Application.temporaryCachePath);
			PlayerPrefs.Load();
		}

		public static void Frame()
		{
			s_Frame++;
			s_Delta = Step * Time.timeScale;
			s_Time += s_Delta;
			s_Real += Step;
			Input.s_Down = s_Keys;
			s_Keys = new HashSet<KeyCode>();
			Loop.Frame();
			Input.s_Down = new HashSet<KeyCode>();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		// 루트 이름부터 "/" 경로로 있는 것만 찾는다 (만들지 않음).
		public static GameObject Find(string path)
		{
			var segs = path.Trim('/').Split('/');
			foreach (var r in s_Roots) { var g = Walk(r, segs, 0); if (!(g is null)) return g; }
			return null;
		}
		static GameObject Walk(GameObject g, string[] segs, int i)
		{
			if (g.name != segs[i]) return null;
			if (i == segs.Length - 1) return g;
			foreach (var c in g.transform.m_Children) { var r = Walk(c.gameObject, segs, i + 1); if (!(r is null)) return r; }
			return null;
		}

		public static void KeyDown(KeyCode key) { s_Keys.Add(key); }
		public static void Pause(bool paused) { Loop.Broadcast("OnApplicationPause", paused); }
		public static void Quit() { Loop.Broadcast("OnApplicationQuit", null); }
	}
}

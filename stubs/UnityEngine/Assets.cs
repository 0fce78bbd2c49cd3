// Stands in for the Unity engine's assets and media: Resources, TextAsset, textures, audio, WWW, Animator, renderers, colliders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	// 빈 장면: 파일이 없는 프리팹 경로는 경로별 빈 프리팹 (장면 밖, 메시지 없음).
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly string[] s_Text = { ".txt", ".csv", ".bytes", ".json", ".xml" }, s_Audio = { ".wav", ".mp3", ".ogg" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			var file = Path.Combine(Host.ResourcesPath, path);
			foreach (var ext in s_Text.Concat(s_Audio))
			{
				var a = File.Exists(file + ext) ? Asset(file + ext) : null;
				if (systemTypeInstance.IsInstanceOfType(a)) return a;
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(GameObject))) return null;
			if (!s_Prefabs.TryGetValue(path, out var p)) s_Prefabs[path] = p = new GameObject(Path.GetFileName(path), null) { m_Prefab = true };
			return p;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var dir = Path.Combine(Host.ResourcesPath, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Asset).Where(systemTypeInstance.IsInstanceOfType).ToArray();
		}

		/// <summary>
		/// Returns an operation that is already done and releases nothing; Unity's call frees
		/// unreferenced assets over later frames.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static Object Asset(string file)
		{
			var ext = Path.GetExtension(file).ToLowerInvariant();
			Object a = s_Text.Contains(ext) ? new TextAsset(File.ReadAllBytes(file)) : s_Audio.Contains(ext) ? new AudioClip() : null;
			if (a != null) a.name = Path.GetFileNameWithoutExtension(file);
			return a;
		}

		internal static void Clear()
		{
			foreach (var p in s_Prefabs.Values) Loop.MarkDead(p);
			s_Prefabs.Clear();
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text { get { using (var r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true)) return r.ReadToEnd(); } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public sealed class AudioClip : Object { internal AudioClip() { } }
	public enum AudioType { WAV = 20 }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play only sets the flag, which stays true until Stop even for a non-looping or missing
		/// clip, and PlayOneShot leaves it unchanged; Unity's isPlaying turns false once playback
		/// ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	// 애니메이션 클립은 빈 그림: 파라미터와 속도만 가진다.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		public float speed { get; set; } = 1f;
		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public bool GetBool(string name) { return m_Bools.TryGetValue(name, out var v) && v; }
		public void Rebind() { m_Bools.Clear(); }
	}

	public class AnimationCurve { }

	public class Renderer : Component { }
	public sealed class SpriteRenderer : Renderer { public Color color { get; set; } = Color.white; }
	public class Collider : Component { public bool enabled { get; set; } = true; }
	public sealed class BoxCollider : Collider { }

	// 요청은 생성자에서 끝난다 (처음 기다리기 전에 완료). 실패하면 error, 빈 text. 서버 폴더가 있으면 http(s) 는 거기서 읽는다.
	public class WWW
	{
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
				else if (Host.ServerPath != null) bytes = File.ReadAllBytes(Path.Combine(Host.ServerPath, url.Substring(url.IndexOf("://") + 3)));
				else
				{
					var r = s_Http.GetAsync(url).GetAwaiter().GetResult();
					bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
			if (error != null) bytes = new byte[0];
		}

		public byte[] bytes { get; }
		public string error { get; }
		public bool isDone { get { return true; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Each read gives a new empty texture, and GetAudioClip ignores its arguments and the
		/// bytes; Unity decodes the downloaded data.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return new AudioClip(); }
	}
}

namespace UnityEngine.UI
{
	// using UnityEngine.UI; 만 쓰인다 (이 이름공간의 형식은 쓰이지 않음).
	internal static class Placeholder { }
}

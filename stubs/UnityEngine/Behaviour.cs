// Stands in for the Unity engine's script side: Behaviour, MonoBehaviour, coroutines and the message loop (Awake .. OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b) Loop.Refresh(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awake, m_On, m_Started;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// On an inactive object the routine is not started and null comes back with no
			// message; Unity also refuses but logs an error.
			if (!gameObject.activeInHierarchy) return null;
			var c = new Coroutine(this, routine);
			if (c.Step()) Loop.s_Coroutines.Add(c);
			return c;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal AsyncOperation() { }
		public bool isDone { get { return true; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		object m_Wait;
		double m_Until;
		int m_Frame;
		internal bool m_Done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

		// null, WWW, AsyncOperation: 다음 프레임. WaitForSeconds: 스케일 시간. Coroutine: 끝날 때까지.
		internal bool Ready { get { return Host.s_Frame > m_Frame && (m_Wait is Coroutine c ? c.m_Done : Host.s_Time + 1e-6 >= m_Until); } }

		internal bool Step()
		{
			try
			{
				while (m_Stack.Count > 0)
				{
					var e = m_Stack.Peek();
					if (!e.MoveNext()) { m_Stack.Pop(); continue; }
					if (e.Current is IEnumerator n) { m_Stack.Push(n); continue; }
					m_Wait = e.Current;
					m_Frame = Host.s_Frame;
					m_Until = m_Wait is WaitForSeconds w ? Host.s_Time + w.m_Seconds : 0;
					return true;
				}
			}
			catch (Exception x) { Loop.Log(x); }
			m_Done = true;
			return false;
		}
	}

	// 장면의 메시지 루프: 생성 순서대로 스크립트를 돌린다.
	internal static class Loop
	{
		internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> s_Dying = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Log(Exception x) { Console.Error.WriteLine(x is TargetInvocationException t ? t.InnerException : x); }

		static MethodInfo Method(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(Own).FirstOrDefault(x => x.Name == name);
			return s_Methods[(type, name)] = m;
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			var m = Method(b.GetType(), name);
			if (m == null) return;
			var n = m.GetParameters().Length;
			var args = n == 0 ? null : new object[n];
			if (n > 0) args[0] = arg;
			try { if (m.Invoke(b, args) is IEnumerator e) b.StartCoroutine(e); }
			catch (Exception x) { Log(x); }
		}

		internal static void Broadcast(string name, object arg)
		{
			foreach (var b in s_All.ToArray()) if (b.m_Awake && !b.m_Dead && b.gameObject.activeInHierarchy) Call(b, name, arg);
		}

		// 인스펙터 필드: 비어 있는 public GameObject/Component 필드(와 클래스가 크기를 정한 배열 칸)에 빈 자식을 채운다.
		internal static Component Add(GameObject go, Type type, List<Type> chain)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GO = go;
			go.m_Comps.Add(c);
			// Filling recurses into the blanks' own fields and stops once four types are in the
			// chain or a type repeats; Unity's AddComponent leaves such reference fields null.
			if (chain.Count < 4)
			{
				chain.Add(type);
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(HideInInspector))) continue;
					var v = f.GetValue(c);
					if (v == null) { if ((v = Blank(go, f.Name, f.FieldType, chain)) != null) f.SetValue(c, v); }
					else if (v is Array a && a.Rank == 1)
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) == null) a.SetValue(Blank(go, f.Name + i, f.FieldType.GetElementType(), chain), i);
				}
				chain.RemoveAt(chain.Count - 1);
			}
			if (c is MonoBehaviour b)
			{
				s_All.Add(b);
				if (go.activeInHierarchy) { b.m_Awake = true; Call(b, "Awake"); Refresh(b); }
			}
			return c;
		}

		static object Blank(GameObject parent, string name, Type type, List<Type> chain)
		{
			if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || chain.Contains(type))) return null;
			var go = new GameObject(name, parent.transform);
			return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)Add(go, type, chain);
		}

		internal static void Refresh(MonoBehaviour b)
		{
			bool on = b.m_Enabled && b.m_Awake && !b.m_Dead && b.gameObject.activeInHierarchy;
			if (on == b.m_On) return;
			b.m_On = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		internal static void Activate(GameObject go, bool on)
		{
			foreach (var c in go.m_Comps.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				if (on && !b.m_Awake && go.activeInHierarchy) { b.m_Awake = true; Call(b, "Awake"); }
				if (!on) StopAll(b);
				Refresh(b);
			}
			foreach (var t in go.transform.m_Children.ToArray()) if (t.m_GO.m_Active) Activate(t.m_GO, on);
		}

		static void StopAll(MonoBehaviour b) { foreach (var c in s_Coroutines) if (c.m_Owner == b) c.m_Done = true; }

		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				go.m_Gone = true;
				Activate(go, false);
				foreach (var b in go.GetComponentsInChildren<MonoBehaviour>(true)) if (b.m_Awake) Call(b, "OnDestroy");
				var p = go.transform.m_Parent;
				if (p is null) Host.s_Roots.Remove(go); else p.m_Children.Remove(go.transform);
				MarkDead(go);
			}
			else if (o is Transform) Kill(((Transform)o).gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					b.m_Enabled = false;
					Refresh(b);
					StopAll(b);
					if (b.m_Awake) Call(b, "OnDestroy");
				}
				c.m_GO.m_Comps.Remove(c);
				c.m_Dead = true;
			}
			else o.m_Dead = true;
		}

		internal static void MarkDead(GameObject go)
		{
			go.m_Dead = true;
			foreach (var c in go.m_Comps) c.m_Dead = true;
			foreach (var t in go.transform.m_Children) MarkDead(t.m_GO);
		}

		internal static void Clear() { s_All.Clear(); s_Coroutines.Clear(); s_Dying.Clear(); }

		// 한 프레임: Start, Update, 코루틴, LateUpdate, FixedUpdate, OnGUI, 그리고 예약된 Destroy.
		internal static void Frame()
		{
			var all = s_All.ToArray();
			foreach (var b in all) if (b.m_On && !b.m_Started) { b.m_Started = true; Call(b, "Start"); }
			Run(all, "Update");
			foreach (var c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				if (!c.m_Owner) c.m_Done = true;
				else if (c.Ready) c.Step();
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
			Run(all, "LateUpdate");
			// FixedUpdate runs exactly once per frame, after LateUpdate; Unity calls it zero or
			// more times per frame at its fixed timestep, before Update.
			Run(all, "FixedUpdate");
			// OnGUI runs once per frame with no event; Unity may call it several times per frame,
			// once for each GUI event.
			Run(all, "OnGUI");
			var due = new List<Object>();
			s_Dying.RemoveAll(d => { if (d.Value > Host.s_Time + 1e-6) return false; due.Add(d.Key); return true; });
			foreach (var o in due) Kill(o);
			s_All.RemoveAll(b => b.m_Dead);
		}

		static void Run(MonoBehaviour[] all, string name)
		{
			foreach (var b in all) if (b.m_On && b.m_Started) Call(b, name);
		}
	}
}

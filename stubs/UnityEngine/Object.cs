// Stands in for the Unity engine's scene objects: Object, Component, GameObject, Transform (a blank scene that makes what is looked up).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's scene objects with a plain hierarchy of GameObjects, Transforms and
	/// Components, where roots are kept in Host.s_Roots and activation and destruction go through
	/// Loop.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public class Object
	{
		internal bool m_Dead;
		string m_Name = "";
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static implicit operator bool(Object exists) { return !(exists is null) && !exists.m_Dead; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) Loop.s_Dying.Add(new KeyValuePair<Object, double>(obj, Host.s_Time + t)); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		/// <summary>
		/// Does nothing, whereas Unity marks the object so that it survives scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		// 복제: 계층을 통째로 복사하고, 계층 안을 가리키는 참조는 복제본으로 바꾼다.
		public static Object Instantiate(Object original)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = Copy(go, null, map);
			copy.name = go.name + "(Clone)";
			foreach (var kv in map)
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
			Host.s_Roots.Add(copy);
			if (copy.activeInHierarchy) Loop.Activate(copy, true);
			return original is Component oc ? map[oc] : copy;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, parent) { m_Active = src.m_Active };
			Transform st = src.transform, dt = dst.transform;
			dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
			map[src] = dst; map[st] = dt;
			foreach (var c in src.m_Comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GO = dst; dst.m_Comps.Add(n); map[c] = n;
				if (n is MonoBehaviour b) Loop.s_All.Add(b);
			}
			foreach (var ch in st.m_Children) Copy(ch.m_GO, dt, map);
			return dst;
		}

		/// <summary>
		/// Copies every declared instance field, public or private, whereas Unity's Instantiate
		/// copies only serialized fields.
		/// </summary>
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			if (s is Behaviour sb) ((Behaviour)d).m_Enabled = sb.m_Enabled;
			for (var t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(d, Remap(f.GetValue(s), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Array a && a.Rank == 1)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList l && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (var x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GO;
		public GameObject gameObject { get { return m_GO; } }
		public Transform transform { get { return m_GO.transform; } }
		public override string name { get { return m_GO.name; } set { m_GO.name = value; } }
		public T GetComponent<T>() { return m_GO.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GO.GetComponentInChildren<T>(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Comps = new List<Component>();
		internal bool m_Active = true, m_Prefab, m_Gone;
		readonly Transform m_Transform;

		public GameObject(string name) : this(name, null) { Host.s_Roots.Add(this); }
		internal GameObject(string name, Transform parent)
		{
			this.name = name;
			m_Transform = new Transform { m_GO = this };
			m_Comps.Add(m_Transform);
			if (parent is null) return;
			m_Transform.m_Parent = parent;
			parent.m_Children.Add(m_Transform);
		}

		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy
		{
			get { var p = m_Transform.m_Parent; return m_Active && !m_Gone && !m_Dead && (p is null ? !m_Prefab : p.m_GO.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy) Loop.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Loop.Add(this, componentType, new List<Type>()); }

		// 빈 장면: 없는 구체 컴포넌트는 붙여서 돌려준다.
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>
		/// A missing concrete component type is added and returned, whereas Unity returns null.
		/// </summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in m_Comps) if (type.IsInstanceOfType(c)) return c;
			return type.IsAbstract || !typeof(Component).IsAssignableFrom(type) ? null : AddComponent(type);
		}
		public T[] GetComponents<T>() { return m_Comps.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(l, includeInactive);
			return l.ToArray();
		}
		void Collect<T>(List<T> l, bool all)
		{
			if (all || activeInHierarchy) l.AddRange(m_Comps.OfType<T>());
			foreach (var t in m_Transform.m_Children) t.m_GO.Collect(l, all);
		}
		/// <summary>
		/// The options argument is ignored, so no error comes when nothing receives the message,
		/// unlike Unity with RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			foreach (var c in m_Comps.ToArray()) if (c is MonoBehaviour b) Loop.Call(b, methodName, value);
		}

		// 이름 또는 "a/b/c" 경로: 있는 것(활성 먼저)을 찾고, 없으면 루트부터 만든다.
		public static GameObject Find(string name)
		{
			// Unity returns only an active object, or null; here an inactive match is returned,
			// and a missing path is created.
			var segs = name.Trim('/').Split('/');
			GameObject hit = null;
			foreach (var g in All(Host.s_Roots))
			{
				if (!Ends(g.m_Transform, segs)) continue;
				if (g.activeInHierarchy) return g;
				if (hit is null) hit = g;
			}
			if (!(hit is null)) return hit;
			var root = Host.s_Roots.FirstOrDefault(r => r.name == segs[0]) ?? new GameObject(segs[0]);
			return segs.Length == 1 ? root : root.m_Transform.FindChild(string.Join("/", segs, 1, segs.Length - 1)).gameObject;
		}
		static IEnumerable<GameObject> All(IEnumerable<GameObject> gs)
		{
			foreach (var g in gs.ToArray())
			{
				yield return g;
				foreach (var c in All(g.m_Transform.m_Children.Select(t => t.m_GO))) yield return c;
			}
		}
		static bool Ends(Transform t, string[] segs)
		{
			for (int i = segs.Length - 1; i >= 0; i--, t = t.m_Parent)
				if (t is null || t.m_GO.name != segs[i]) return false;
			return true;
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Transform() { }

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		/// <summary>
		/// Only the parents' positions are added, with no rotation or scale, unlike Unity's world
		/// position.
		/// </summary>
		public Vector3 position
		{
			get { return m_Parent is null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent is null ? value : value - m_Parent.position; }
		}
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(m_Parent, value)) return;
				var go = m_GO;
				bool was = go.activeInHierarchy;
				var pos = position;
				if (m_Parent is null) Host.s_Roots.Remove(go); else m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value is null) Host.s_Roots.Add(go); else value.m_Children.Add(this);
				position = pos;
				if (was != go.activeInHierarchy) Loop.Activate(go, !was);
			}
		}

		// 빈 장면: "a/b" 경로의 자식을 찾고, 없으면 (중간 것까지) 만든다.
		public Transform FindChild(string name)
		{
			// A missing child is created, whereas Unity returns null.
			var t = this;
			foreach (var seg in name.Split('/'))
				t = t.m_Children.Find(c => c.m_GO.name == seg) ?? new GameObject(seg, t).transform;
			return t;
		}
	}
}

// Stands in for NGUI's input controls: UIEventListener, EventDelegate, UIButton, UIToggle, UIPopupList, UIInput, UIScrollView, SpringPanel.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; i < list.Count; i++) list[i].mCallback();
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

/// <summary>
/// Empty in this stub; NGUI's UIButton also keeps onClick delegates and tints its colour on hover
/// and press.
/// </summary>
public class UIButton : MonoBehaviour {}

public class UIToggle : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); }
	}

	// 꺼져 있는 토글은 터치를 받지 않는다
	void OnClick() { if (enabled) value = !value; }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	// 플레이어가 항목을 고르면 value 가 바뀌고 onChange 가 불린다
	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			UIPopupList old = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = old;
		}
	}
}

/// <summary>
/// Only a label here; NGUI's UIInput also keeps its own value and takes typed text itself.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UIScrollView : MonoBehaviour
{
	public Vector3 currentMomentum;
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		t.localPosition = Vector3.Lerp(t.localPosition, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((target - t.localPosition).sqrMagnitude < 0.0001f)
		{
			t.localPosition = target;
			enabled = false;
		}
	}
}

// Stands in for NGUI's tweens: UITweener, TweenAlpha, TweenPosition, TweenScale.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public AnimationCurve animationCurve;
	public float duration = 1f;
	[HideInInspector] public GameObject eventReceiver;
	[HideInInspector] public string callWhenFinished;

	float mTime;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		mTime += Time.deltaTime;
		// Progress here is plain elapsed time over duration, and animationCurve is never read;
		// NGUI's tweener shapes the factor with its curve and easing method before sampling.
		float factor = duration > 0f ? mTime / duration : 1f;
		if (factor < 1f) { OnUpdate(factor); return; }

		// 끝: 마지막 값으로 두고 스스로 꺼진 뒤 알린다
		OnUpdate(1f);
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void ResetToBeginning()
	{
		mTime = 0f;
		OnUpdate(0f);
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.mTime = 0f;
		tw.duration = duration;
		tw.eventReceiver = null;
		tw.callWhenFinished = null;
		tw.enabled = true;
		return tw;
	}

	// 시간이 0 이면 바로 끝 값으로 둔다
	protected void EndIfInstant()
	{
		if (duration > 0f) return;
		OnUpdate(1f);
		enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mAlpha = 1f;

	// 같은 오브젝트(없으면 자식)의 UIRect 알파, 위젯이 없으면 자기 값
	UIRect rect
	{
		get
		{
			UIRect r = GetComponent<UIRect>();
			return r != null ? r : GetComponentInChildren<UIRect>();
		}
	}

	public float value
	{
		get { UIRect r = rect; return r != null ? r.alpha : mAlpha; }
		set { UIRect r = rect; if (r != null) r.alpha = value; else mAlpha = value; }
	}

	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tw = Begin<TweenAlpha>(go, duration);
		tw.from = tw.value;
		tw.to = alpha;
		tw.EndIfInstant();
		return tw;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor) { value = Vector3.Lerp(from, to, factor); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin(go, duration, pos, false);
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition tw = Begin<TweenPosition>(go, duration);
		tw.worldSpace = worldSpace;
		tw.from = tw.value;
		tw.to = pos;
		tw.EndIfInstant();
		return tw;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tw = Begin<TweenScale>(go, duration);
		tw.from = tw.transform.localScale;
		tw.to = scale;
		tw.EndIfInstant();
		return tw;
	}
}

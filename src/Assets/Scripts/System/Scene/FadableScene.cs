/*
 * Fades the screen to and from one colour for the scenes that derive from it, keeping two overlays
 * in step: a UISprite plane and a SpriteRenderer plane, both found by name under the UI manager
 * object. LoadScene must run before either fade starts, because it sets half-second default
 * durations and an opaque black colour and looks up both planes. DoFadeIn and DoFadeOut each start
 * a fade and cancel the other. UpdateScene advances whichever fade is active once per call.
 */
using UnityEngine;

public class FadableScene : SceneBase
{	
	//变量
	private float		m_FadeInDuration;	// 渐显持续时间
	private float		m_FadeOutDuration;	// 渐隐持续时间
	private float		m_FadeInDeltaTime;	// 渐显耗时
	private float		m_FadeOutDeltaTime;	// 渐隐耗时
	private bool		m_DoFadeIn;			// 执行渐显
	private bool		m_DoFadeOut;		// 执行渐隐
	private Color		m_FadeColor;		// 渐隐/渐显颜色
	private Color		m_CurrColor;		// 当前颜色

	private const string SCENE_RES_PATH = "Prefabs/FadableScene/";
	private GameObject m_FadablePlane;
	private UISprite m_FadebleSprite;
	private const string FADABLE_PLANE_NAME = "FadablePlane";

	private GameObject m_UGUIFadablePlane;
	private SpriteRenderer m_UGUIFadebleSprite;
	private const string UGUIFADABLE_PLANE_NAME = "UGUIFadeblePlane";

	// 默认
	protected const float DEFAULT_FADEIN_DURATION = 0.5f;
	protected const float DEFAULT_FADEOUT_DURATION = 0.5f;

	public override void LoadScene()
	{
		m_FadeInDuration = DEFAULT_FADEIN_DURATION;
		m_FadeOutDuration = DEFAULT_FADEOUT_DURATION;
		m_FadeInDeltaTime = 0.0f;
		m_FadeOutDeltaTime = 0.0f;
		m_DoFadeIn = false;
		m_DoFadeOut = false;
		m_FadeColor = Color.black;
		m_CurrColor = m_FadeColor;

		FindObjects();

		// Both overlays start opaque in the fade colour; whether they are active is left
		// unchanged.
		m_FadebleSprite.color = m_CurrColor;
		m_UGUIFadebleSprite.color = m_CurrColor;
	}

	public override void DestroyScene()
	{
	}
	
	/// <summary>
	/// Both checks run, but at most one flag is set, since each start method clears the other flag.
	/// </summary>
	public override void UpdateScene()
	{
		if(m_DoFadeIn)
			DoFadeInUpdate();

		if(m_DoFadeOut)
			DoFadeOutUpdate();
	}

	// Property
	protected Color FadeColor
	{
		get { return m_FadeColor; }
		set { m_FadeColor = value; }
	}
	
	protected float FadeInDuration
	{
		get { return m_FadeInDuration; }
		set { m_FadeInDuration = value; }
	}

	protected float FadeOutDuration
	{
		get { return m_FadeOutDuration; }
		set { m_FadeOutDuration = value; }
	}

	protected bool IsFadeIn
	{
		get { return m_DoFadeIn; }
	}	
	
	protected bool IsFadeOut
	{
		get { return m_DoFadeOut; }
	}

	/// <summary>
	/// Reveals the scene: the overlays are shown opaque, their alpha falls to 0 over
	/// FadeInDuration, and then both planes are hidden.
	/// </summary>
	protected void DoFadeIn()
	{
		m_CurrColor = m_FadeColor;
		m_FadebleSprite.color = m_CurrColor;
		m_FadablePlane.SetActive(true);

		m_UGUIFadebleSprite.color = m_CurrColor;
		m_UGUIFadablePlane.SetActive(true);

		m_FadeInDeltaTime = 0.0f;
		m_DoFadeOut = false;
		m_DoFadeIn = true;	
	}

	/// <summary>
	/// Covers the scene: the overlays are shown transparent, their alpha rises to 1 over
	/// FadeOutDuration, and the planes stay visible afterwards.
	/// </summary>
	protected void DoFadeOut()
	{
		m_CurrColor = m_FadeColor;
		m_CurrColor.a = 0.0f;
		m_FadebleSprite.color = m_CurrColor;
		m_FadablePlane.SetActive(true);

		m_UGUIFadebleSprite.color = m_CurrColor;
		m_UGUIFadablePlane.SetActive(true);

		m_FadeOutDeltaTime = 0.0f;		
		m_DoFadeIn = false;
		m_DoFadeOut = true;	
	}

	/// <summary>
	/// Caches each plane and its renderer; both planes must exist under the UI manager object.
	/// </summary>
	private void FindObjects()
	{
		Transform trans = GLS.Inst.UIMgrObj.transform.FindChild(FADABLE_PLANE_NAME);

		if (trans == null)
		{
			m_FadablePlane = GLS.Inst.UIMgrObj.transform.FindChild(FADABLE_PLANE_NAME).gameObject;
			m_FadebleSprite = m_FadablePlane.GetComponent<UISprite>();
		}
		else
		{
			m_FadablePlane = trans.gameObject;
			m_FadebleSprite = m_FadablePlane.GetComponent<UISprite>();
		}

		Transform trans2 = GLS.Inst.UIMgrObj.transform.FindChild(UGUIFADABLE_PLANE_NAME);

		if (trans2 == null)
		{
			m_UGUIFadablePlane = GLS.Inst.UIMgrObj.transform.FindChild(UGUIFADABLE_PLANE_NAME).gameObject;
			m_UGUIFadebleSprite = m_UGUIFadablePlane.GetComponent<SpriteRenderer>();
		}
		else
		{
			m_UGUIFadablePlane = trans2.gameObject;
			m_UGUIFadebleSprite = m_UGUIFadablePlane.GetComponent<SpriteRenderer>();
		}
	}
	
	/// <summary>
	/// The alpha change is fast at first and then eases. With T 0.5 and t 0.25, ang is π/4 and
	/// alpha is about 0.29. On the frame after t reaches T, alpha is set to 0 and the planes are
	/// hidden.
	/// </summary>
	private void DoFadeInUpdate()
	{
		if(m_FadeInDeltaTime < m_FadeInDuration)
		{
			// y = 1 - sin( x / T * (PI/2) )
			m_FadeInDeltaTime += Time.deltaTime;
			float ang = m_FadeInDeltaTime / m_FadeInDuration * 0.5f * Mathf.PI;
			m_CurrColor.a = 1 - Mathf.Sin(ang);
		}
		else
		{
			m_CurrColor.a = 0.0f;
			m_FadeInDeltaTime = 0.0f;
			m_DoFadeIn = false;
			m_FadablePlane.SetActive(false);

			m_UGUIFadablePlane.SetActive(false);
		}
		m_FadebleSprite.color = m_CurrColor;
		m_UGUIFadebleSprite.color = m_CurrColor;
	}
	
	/// <summary>
	/// Alpha is about 0.71 at half time. When the fade is done, alpha is held at 1 and the flag is
	/// cleared, leaving the scene covered.
	/// </summary>
	private void DoFadeOutUpdate()
	{
		if(m_FadeOutDeltaTime < m_FadeOutDuration)
		{
			// y = sin( x / T * (PI/2) )
			m_FadeOutDeltaTime += Time.deltaTime;
			float ang = m_FadeOutDeltaTime / m_FadeOutDuration * 0.5f * Mathf.PI;
			m_CurrColor.a = Mathf.Sin(ang);
		}
		else
		{
			m_CurrColor.a = 1.0f;
			m_FadeOutDeltaTime = 1.0f;
			m_DoFadeOut = false;
		}
		m_FadebleSprite.color = m_CurrColor;
		m_UGUIFadebleSprite.color = m_CurrColor;
	}
}

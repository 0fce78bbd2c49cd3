// Stands in for NGUI's widgets: UIRect, UIWidget, UIBasicSprite, UISprite, UI2DSprite, UITexture, UILabel, UIPanel.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public Color color { get; set; } = Color.white;
	public int width { get; set; } = 100;
	public int height { get; set; } = 100;

	public override float alpha
	{
		get { return color.a; }
		set { Color c = color; c.a = value; color = c; }
	}

	// 빈 씬에는 그림이 없으므로 크기를 그대로 둔다
	public virtual void MakePixelPerfect() {}
}

public abstract class UIBasicSprite : UIWidget
{
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public float fillAmount { get; set; } = 1f;
	public Flip flip { get; set; }
}

public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite {}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }

	public string text { get; set; } = "";
	public int fontSize { get; set; } = 16;
	public Effect effectStyle { get; set; }
	public Color effectColor { get; set; } = Color.black;
}

public class UIPanel : UIRect
{
	/// <summary>
	/// This only stores the value. In NGUI a panel's alpha also fades the widgets it draws.
	/// </summary>
	public override float alpha { get; set; } = 1f;

	// 빈 씬의 패널은 잘라내기(clipping)가 없어 모든 위젯이 보인다
	public bool IsVisible(UIWidget w) { return true; }
}

// Stand-in for NGUI's UIRect, UIWidget, UIPanel and the widgets (UILabel, UISprite, UI2DSprite, UITexture):
// they hold their values and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// The nearest UIRect above this one.
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public void ResetAndUpdateAnchors() { }
}

public class UIPanel : UIRect
{
	public Vector2 clipOffset;
	float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UILabel : UIWidget
{
	public string text;
	public int fontSize = 16;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}

public class UI2DSprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

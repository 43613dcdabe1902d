// Working replacement for NGUI: widgets (UIRect, UIWidget, UISprite, UILabel, UITexture, UIPanel), atlas and text types.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	public int depth;

	public override float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Vector2 pivotOffset => NGUIMath.GetPivotOffset(pivot);
	public virtual Texture mainTexture { get { return null; } set { } }
	public void SetDimensions(int w, int h) { width = w; height = h; }
	/// <summary>
	/// Does nothing here, whereas NGUI's base MakePixelPerfect rounds the local position and resets
	/// the scale to plus or minus one.
	/// </summary>
	public virtual void MakePixelPerfect() { }

	// corners in the widget's own local space: bottom-left, top-left, top-right, bottom-right
	public Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * width, y0 = -po.y * height, x1 = x0 + width, y1 = y0 + height;
			return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
		}
	}
}

public class UIMaskWidget : UIWidget { }

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	public Flip flip = Flip.Nothing;
	public bool invert;
	float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	NGUIAtlas mAtlas;
	public string spriteName;
	public NGUIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } set { } }
	public UISpriteData GetAtlasSprite() => mAtlas != null ? mAtlas.GetSprite(spriteName) : null;

	public override void MakePixelPerfect()
	{
		var sd = GetAtlasSprite();
		if (sd == null || type == Type.Sliced || type == Type.Tiled) return;
		width = sd.width + sd.paddingLeft + sd.paddingRight;
		height = sd.height + sd.paddingTop + sd.paddingBottom;
	}
}

public class UITexture : UIBasicSprite
{
	Texture mTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
	public override Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	public override void MakePixelPerfect()
	{
		if (mTexture == null || type == Type.Sliced || type == Type.Tiled) return;
		width = Mathf.RoundToInt(mTexture.width * uvRect.width);
		height = Mathf.RoundToInt(mTexture.height * uvRect.height);
	}
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public string text = "";
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Overflow overflowMethod = Overflow.ShrinkContent;
}

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
	public OnClippingMoved onClipMove;
	float mAlpha = 1f;
	Vector2 mClipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			onClipMove?.Invoke(this);
		}
	}

	// center x, y and size z, w of the visible area in the panel's local space
	public Vector4 finalClipRegion => new Vector4(baseClipRegion.x + mClipOffset.x, baseClipRegion.y + mClipOffset.y, baseClipRegion.z, baseClipRegion.w);

	public Vector4 clipRange
	{
		get { return finalClipRegion; }
		set { baseClipRegion = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}

	/// <summary>
	/// Always the base clip size, clipped or not, and finalClipRegion likewise stays on
	/// baseClipRegion, whereas NGUI's panel reports the screen size when clipping is None.
	/// </summary>
	public Vector2 GetViewSize() => new Vector2(baseClipRegion.z, baseClipRegion.w);
}

public class UISpriteData
{
	public string name = "Sprite";
	public int x, y, width, height;
	public int borderLeft, borderRight, borderTop, borderBottom;
	public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}

public class NGUIAtlas : ScriptableObject
{
	Texture mTexture;
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public Texture texture { get { return mTexture; } set { mTexture = value; } }
	public UISpriteData GetSprite(string name) => spriteList.Find(s => s.name == name);
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public static class NGUIMath
{
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		Vector2 v = Vector2.zero;
		if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
		else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
		if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
		else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
		return v;
	}
}

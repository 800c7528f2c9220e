// Stand-in for NGUI UIWidget, UILabel, UI2DSprite, UITexture: widgets that keep their colour, depth, size and content.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
	public delegate bool HitCheck(Vector3 worldPos);

	public HitCheck hitCheck;
	public Color color = Color.white;
	public int depth;
	public AspectRatioSource keepAspectRatio;
	public float aspectRatio = 1f;
	public bool autoResizeBoxCollider;
	public Material material;
	int mWidth = 100, mHeight = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public int width { get { return mWidth; } set { mWidth = Math.Max(value, 2); if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Math.Max((int)Math.Round(mWidth / aspectRatio), 2); Resized(); } }
	public int height { get { return mHeight; } set { mHeight = Math.Max(value, 2); if (keepAspectRatio == AspectRatioSource.BasedOnHeight) mWidth = Math.Max((int)Math.Round(mHeight * aspectRatio), 2); Resized(); } }
	public UIPanel panel { get { return NGUITools.FindInParents<UIPanel>(gameObject); } }
	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	// The widget's rectangle is centred on its transform.
	public override Vector3[] worldCorners { get { float x = mWidth * 0.5f, y = mHeight * 0.5f; Transform t = transform; return new[] { t.TransformPoint(new Vector3(-x, -y, 0)), t.TransformPoint(new Vector3(-x, y, 0)), t.TransformPoint(new Vector3(x, y, 0)), t.TransformPoint(new Vector3(x, -y, 0)) }; } }

	protected void SetDimensions(int w, int h) { mWidth = Math.Max(w, 2); mHeight = Math.Max(h, 2); Resized(); }

	// Keeps an attached box collider the size of the widget when asked to.
	void Resized()
	{
		if (!autoResizeBoxCollider) return;
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		box.center = Vector3.zero;
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
	// The sprite's own size in pixels.
	public void MakePixelPerfect() { if (sprite2D != null) SetDimensions(Mathf.RoundToInt(sprite2D.rect.width), Mathf.RoundToInt(sprite2D.rect.height)); }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

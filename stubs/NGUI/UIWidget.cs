// Stand-in for NGUI: the widgets (2.x style). They keep their colour, alpha, depth, pivot, text, sprite, material and texture; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }

	// As NGUI 2.x: the texture lives on the material; a different texture gets a material of its own.
	public virtual Texture mainTexture {
		get { Material mat = material; return mat != null ? mat.mainTexture : null; }
		set {
			Material mat = material;
			if (mat == null || mat.mainTexture != value) {
				mat = mat != null ? new Material(mat) : new Material(Shader.Find("Unlit/Transparent Colored"));
				mat.mainTexture = value;
				material = mat;
			}
		}
	}

	// Sprite sizes are not known here, so only the position and scale are rounded (NGUI's base behaviour).
	public virtual void MakePixelPerfect() {
		Vector3 p = transform.localPosition, s = transform.localScale;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), 1f);
	}
}

public class UILabel : UIWidget {
	[SerializeField] protected string mText = "";
	protected bool hasChanged;
	public string text {
		get { return mText; }
		set { mText = value ?? ""; hasChanged = true; }
	}
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget {
	[SerializeField] protected UIAtlas mAtlas;
	[SerializeField] protected string mSpriteName = "";
	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite {
	[SerializeField] protected float mFillAmount = 1f;
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget {
	[SerializeField] protected Shader mShader;
	public Shader shader {
		get { if (mShader == null) mShader = material != null ? material.shader : Shader.Find("Unlit/Texture"); return mShader; }
		set { mShader = value; }
	}
}

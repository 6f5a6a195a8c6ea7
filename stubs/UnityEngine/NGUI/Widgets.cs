// Stand-in for NGUI 2 widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture, UIPanel, UIAtlas, UISpriteAnimation), written from the game's calls. No rendering.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public Pivot pivot = Pivot.Center;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public Transform cachedTransform { get { return transform; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public bool password;

	// no font here: one unit per character, one line
	public Vector2 relativeSize { get { return new Vector2(text == null ? 0 : text.Length, 1f); } }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}

// The game's own variant: when the animation ends it sends m_funcName (with itself) to m_target.
// With no frames to show, it ends at its first update.
public class UISpriteAnimation : MonoBehaviour
{
	public string namePrefix;
	public GameObject m_target;
	public string m_funcName;

	void Update()
	{
		if (m_target == null || string.IsNullOrEmpty(m_funcName)) return;
		enabled = false;
		m_target.SendMessage(m_funcName, this, SendMessageOptions.DontRequireReceiver);
	}
}

/*
 * Draws a string as a row of child UISprite objects taken from mAtlas, with one sprite for each
 * character, and then shifts the row to sit left, right or centre on this object. SetValue stores
 * the text and calls Reflash, which clears the children and rebuilds them. Start runs Reflash once
 * for the value set in the inspector. xPos is a running width shared by the build steps, and
 * Reflash reads it afterwards to align the row.
 */
using UnityEngine;

public class AtlasNum : MonoBehaviour
{
    public UIAtlas mAtlas;
    public int mPicWidth;
    public int mPicHeight;
    public int xOffset;
    private int xPos;
    public string mValue = string.Empty;
    public Cornor cornor = Cornor.CENTER;
    public enum Cornor
    {
        LEFT,
        RIGHT,
        CENTER,
    };
	// Use this for initialization
	void Start () {
        Reflash();
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// The sprite name is the character itself, except that '/' maps to "sub". MakePixelPerfect
    /// sizes the sprite to its atlas frame, and that scale is copied into mPicWidth/mPicHeight so
    /// the caller can advance by this glyph's width.
    /// </summary>
    private UISprite SetSprite(UISprite sprite, char value)
    {
        sprite.atlas = mAtlas;
        sprite.spriteName = string.Empty;
        if (value == '/')
        {
            sprite.spriteName = "sub";
        }
        else
        {
            sprite.spriteName = string.Empty + value;
        }
        sprite.depth = 10;
        sprite.MakePixelPerfect();
        mPicWidth = (int)sprite.transform.localScale.x;
        mPicHeight = (int)sprite.transform.localScale.y;
        return sprite;
    }

    private void AddUISpriteToGameObject(string value,int index)
    {
        GameObject go = new GameObject();
        go.AddComponent<UISprite>();
        UISprite sprite = go.GetComponent<UISprite>();
        SetSprite(sprite, value[index]);
        go.transform.parent = transform;        
        go.layer = gameObject.layer;
        // Each glyph's centre sits half its width past the running x. For widths 20 and 30 the
        // centres land at 10 and 35, and xPos ends at 50.
        go.transform.localPosition = new Vector3(xPos + mPicWidth / 2, 0, 0);
        xPos += mPicWidth;
        // Setting transform.parent keeps the world scale, which changes localScale, so the pixel
        // size is applied again in the parent's space.
        go.transform.localScale = new Vector3(mPicWidth,mPicHeight,1);    
    }

    private void CreateGameObject(string value, int index) 
    {
        AddUISpriteToGameObject(value, index);      
    }

    private void Reflash()
    {
        string cache = mValue;
        CommonFunc.DestroyAllChild(transform);
        int i = 0;
        // Resetting xPos makes every rebuild start its row at x 0.
        xPos = 0;
        for(int j = 0; j < cache.Length; ++j)
        {
            CreateGameObject(cache, i);
            ++i;
        }
        // After the build, xPos is the total width. CENTER subtracts half of it (integer division)
        // from each child and RIGHT subtracts all of it. With a total of 50, CENTER moves centres
        // 10 and 35 to -15 and 10.
        if (cornor == Cornor.CENTER)
        {
            for (int j = 0; j < transform.childCount; ++j)
                transform.GetChild(j).localPosition = new Vector3(transform.GetChild(j).localPosition.x - xPos / 2, transform.GetChild(j).localPosition.y, transform.GetChild(j).localPosition.z);
        }
        else if (cornor == Cornor.RIGHT)
        {
            for (int j = 0; j < transform.childCount; ++j)
                transform.GetChild(j).localPosition = new Vector3(transform.GetChild(j).localPosition.x - xPos, transform.GetChild(j).localPosition.y, transform.GetChild(j).localPosition.z);
        }
    }

    public void SetValue(string value)
    {
        mValue = value;
        Reflash();
    }
}

/*
 * Turns a click on the slider background into a Slide position. Start estimates the screen x of
 * the bar's left edge, and OnClick passes the click's distance from that edge to the Slide.
 */
using UnityEngine;
//滑块控件
// 进度条 点击事件
public class BgOnClick : MonoBehaviour {

    public Slide slide;
    public float mOriginalX;

	void Start () {
        // Half the screen width treats the summed offsets as centred on screen, and half the x
        // scale moves from the bar's centre to its left edge.
        mOriginalX = ChangePostionToScreenPosition().x + Screen.width / 2 - transform.localScale.x / 2;
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Sums local x offsets up the whole parent chain but keeps only this object's own y and z.
    /// Past 100 levels it gives the zero vector.
    /// </summary>
    Vector3 ChangePostionToScreenPosition()
    {
        int i = 0;
        float x = 0;

        float y = transform.localPosition.y;
        float z = transform.localPosition.z;

        Transform tmpTransform=transform;
        while (tmpTransform)
        {
            x += tmpTransform.localPosition.x;
            tmpTransform = tmpTransform.parent;
            ++i;
            
            if (i > 100)
            {
                return new Vector3(0, 0, 0);
            }
        }

        return new Vector3(x, y, z);
    }

    void OnClick()
    {
        float x = Input.mousePosition.x;
        float y = Input.mousePosition.y;
        print(x + "," + y);
        print(mOriginalX);

        // Clicks left of the edge clamp to zero.
        slide.AdjustSlotPositionByDiff(Mathf.Max(0, x - mOriginalX));
    }
}

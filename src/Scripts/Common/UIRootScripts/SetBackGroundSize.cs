/*
 * On Start, sets the background's local scale to the screen size in pixels along the axes chosen
 * by resetType, at least 900 wide and 500 high. Axes that are not chosen keep their current scale.
 */
using UnityEngine;

public class SetBackGroundSize : MonoBehaviour {
    public ResetType resetType;
    void Start()
    {
        // With HorizontalAndVertical, an 800x480 screen gives scale (900, 500, z), and 1280x720
        // gives (1280, 720, z). Horizontal changes only x and Vertical only y.
        switch (resetType)
        {
            case ResetType.Horizontal:
                float tmpvalue = Screen.width;
                if (tmpvalue < 900)
                {
                    tmpvalue = 900;
                }
                gameObject.transform.localScale = new Vector3(tmpvalue, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
                break;
            case ResetType.Vertical:
                float tmpvalue1 = Screen.height;
                if (tmpvalue1 < 500)
                {
                    tmpvalue1 = 500;
                }
                gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, tmpvalue1, gameObject.transform.localScale.z);
                break;
            case ResetType.HorizontalAndVertical:

                float tmpvalue2 = Screen.width;
                if (tmpvalue2 < 900)
                {
                    tmpvalue2 = 900;
                }
                float tmpvalue3 = Screen.height;
                if (tmpvalue3 < 500)
                {
                    tmpvalue3 = 500;
                }
                gameObject.transform.localScale = new Vector3(tmpvalue2, tmpvalue3, gameObject.transform.localScale.z);
                break;
        }
    }
}

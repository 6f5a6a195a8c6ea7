/*
 * Holds an integer value and a maximum, and mirrors their ratio on a UISlider and on a slot
 * object's x offset. Add, Sub, SetValue and SetMaxValue redraw from value over maximum. Clicks and
 * drags instead give a pixel offset, which AdjustSlotPositionByDiff turns back into a value. Each
 * redraw sends OnSlideChange with the value to every receiver. Awake must run before any call,
 * since it caches the slider and the slot's starting position.
 */
using UnityEngine;

//进度条最核心的代码        

public class Slide : MonoBehaviour {
    public UnityEngine.GameObject[] mReceiver;
    private float mMinValue = 1;
    /// <summary>
    /// Zero until SetMaxValue is called; while it is zero, value changes skip the redraw.
    /// </summary>
    private float mMaxValue;

    public UnityEngine.GameObject mSlot;
    //控件宽度
    public float mWidth;
    //原始位置
	public  UnityEngine.Vector3 mSlotOriginalPosition;
    /// <summary>
    /// Slot offset in pixels from the last redraw; OnDrag adds drag deltas to it.
    /// </summary>
    private  float m_xCurrent;
    private UISlider mSlider;

    // 当前已经选择的值
    private int mValue = 1;

	public  UnityEngine.Vector3 GetSlotOriginalPosition()
	{
		return mSlotOriginalPosition;
	}

    // 设置当前的值
    // value 需要设置的值
    public void SetValue(int value)
    {
        // Stored as given; the ratio drawn is value over maximum, e.g. 3 of 5 gives 0.6.
        mValue = value;

        if (mMaxValue != 0)
        {
            AdjustSlotPosition(value / mMaxValue);
        }
    }
    // 增加
    public void Add()
    {
        // Stops at the maximum. While the maximum is still zero, 1 < 0 fails, so nothing
        // increases.
        if (mValue < mMaxValue)
        {
            ++mValue;
        }

        if (mMaxValue != 0)
        {
            AdjustSlotPosition(mValue / mMaxValue);
        }
    }

    // 减少
    public void Sub()
    {
        if (mValue > mMinValue)
        {
            --mValue;
        }

        if (mMaxValue != 0)
        {
            AdjustSlotPosition(mValue / mMaxValue);
        }
    }

    // 设置最大值，不受最小值的约束
    public void SetMaxValue(int value)
    {
        mMaxValue = value;

        if (mMaxValue != 0)
        {
            AdjustSlotPosition(mValue / mMaxValue);
        }
    }

    void Awake()
    {
        if (mSlider == null)
        {
            mSlider = gameObject.transform.FindChild("Progress Bar").gameObject.GetComponent<UISlider>();
        }
        mSlotOriginalPosition = mSlot.transform.localPosition;
    }

    void Start () {

	}

    private float GetWidth()
    {
        // Read from the slider's full size the first time it is needed, unless set above zero in
        // the inspector.
        if (mWidth <= 0)
        {
            Vector3 tmpVector = mSlider.fullSize;
            float tmpWidth = tmpVector.x;
            mWidth = tmpWidth;
        }
        return mWidth;
    }

	public  void AdjustSlotPositionByDiff(float diff)
	{   
        float widthWrap = GetWidth();
		// Caps at full width. A negative diff from a leftward drag stays negative and fails the
		// check below.
		diff = Mathf.Min(diff, widthWrap);
		float ratio = diff / widthWrap;
        // Offsets under one step are ignored. With maximum 10 and width 200, diff 15 gives 0.075 <
        // 0.1 and nothing moves; diff 55 gives 0.275 and value 2. The slot follows the exact ratio
        // while the value is truncated. A zero maximum makes the bound infinite, so nothing moves.
        if (ratio >= mMinValue / mMaxValue)
        {
            mValue = (int)(ratio * mMaxValue);
            if (mValue < 1)
            {
                mValue = 1;
            }

            AdjustSlotPosition(ratio);
        }
	}

    // 设置滑块的位置及当前值
    public void AdjustSlotPosition(float ratio) 
	{  
        float widthWrap = GetWidth();

        mSlider.sliderValue = ratio;
        m_xCurrent = ratio * mWidth;
		mSlot.transform.localPosition = new UnityEngine.Vector3(mSlotOriginalPosition.x+ratio * widthWrap, mSlotOriginalPosition.y, mSlotOriginalPosition.z);
        // Null or destroyed receivers are skipped, and a receiver without OnSlideChange raises no
        // error.
        for (int m = 0; m < mReceiver.Length; m++)
        {
            if (mReceiver[m])
            {
                mReceiver[m].SendMessage("OnSlideChange", mValue, SendMessageOptions.DontRequireReceiver);

            }
        }


	}

    /// <summary>
    /// Drags build on the last drawn offset. A drag that stays below one step leaves m_xCurrent
    /// unchanged, so later drags keep adding to the old offset.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        AdjustSlotPositionByDiff(m_xCurrent + delta.x);
    }
}

/*
 * Animates a UISlider toward numerator divided by denominator. initProgress stores the denominator
 * and jumps straight to the value. setValue tweens over 0.3 s, and OnUpdate blends from the value
 * at call time to the target. initProgress must run first with a positive denominator, since a
 * non-positive one is ignored.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class TweenerProgress : UITweener
{
    float m_Denominator;
    float m_LastSlider;
    float m_targetSlider;
    
    UISlider m_Slider;
    
    void Awake()
    {
        m_Slider = GetComponent<UISlider>();
    }

    public void initProgress(int denominator,int numerator)
    {
        if( denominator <= 0 )
        {
            return;
        }
        m_Denominator = denominator;
        setNumerator(numerator,false);  
    }

    public void setValue(int numerator)
    {
        setNumerator(numerator, true);
    }

    void setNumerator(int numerator,bool animation)
    {
        // The numerator is clamped to the range 0 to denominator. For example, with a denominator
        // of 10, 15 becomes 10 (value 1.0) and -3 becomes 0.
        float tempNumerator = numerator;
        if (tempNumerator < 0)
        {
            tempNumerator = 0;
        }
        else if (tempNumerator > m_Denominator)
        {
            tempNumerator = m_Denominator;
        }

        m_targetSlider = tempNumerator / m_Denominator;
        // The start of the blend is the slider's current value, so a call made mid-tween continues
        // from where the slider is.
        m_LastSlider = m_Slider.sliderValue;

        if (animation)
        {
            TweenerProgress.Begin<TweenerProgress>(this.gameObject, 0.3f);
        }
        else {
            TweenerProgress.Begin<TweenerProgress>(this.gameObject, 0f);
        }
    }

    void setSliderPrecentValue(float value)
    {
        // Linear blend: with last 0.2, target 0.8 and factor 0.5, the value is 0.5.
        m_Slider.sliderValue = (m_targetSlider - m_LastSlider) * value + m_LastSlider;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (isFinished)
        {
            // Forcing factor 1 at the finish makes the slider land exactly on the target.
            setSliderPrecentValue(1.0f);
        }
        else{
            setSliderPrecentValue(factor);
        }
    }
}

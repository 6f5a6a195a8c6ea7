/*
 * Steps an NGUI slider up or down by one of its steps, keeps it at or above m_minValue steps, and
 * reports each new value by sending functionName to m_target.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    public UISlider m_slider;
    public GameObject m_target;
    public string functionName = "OnSliderChange";
	public int m_minValue = 1;

    void Add(GameObject item)
    {
        m_slider.sliderValue = m_slider.sliderValue + 1.0f / m_slider.numberOfSteps;
        if (m_slider.sliderValue > 1) m_slider.sliderValue = 1;
        if (null != m_target)
        {
            m_target.SendMessage(functionName, m_slider.sliderValue, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Sub(GameObject item)
    {
        // The current step is the truncated product. With 10 steps and value 0.3 it is 3, and the
        // move to 0.2 happens only if m_minValue is at most 2.
        int curValue = (int)(m_slider.sliderValue* m_slider.numberOfSteps); 
        curValue --;
        if(m_minValue <= curValue)
        {
			m_slider.sliderValue = m_slider.sliderValue - 1.0f / m_slider.numberOfSteps;
			if (m_slider.sliderValue < 0.001f) m_slider.sliderValue = 0.001f;
            if (null != m_target)
            {
                m_target.SendMessage(functionName, m_slider.sliderValue, SendMessageOptions.DontRequireReceiver);
            }
		}
    }

    void OnSliderChange(float stepValue)
    {
        float curStepValue = m_slider.sliderValue * m_slider.numberOfSteps;
        if(m_minValue > (int)curStepValue)
        {
			// Snaps to the minimum step; for example, m_minValue 1 with 10 steps gives 0.1.
			m_slider.sliderValue =(float)m_minValue/(float)m_slider.numberOfSteps;
        }
         
        if (null != m_target)
        {
            m_target.SendMessage(functionName, m_slider.sliderValue, SendMessageOptions.DontRequireReceiver);
        }
    }
}

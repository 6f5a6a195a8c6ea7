/*
 * Fades a UIPanel's alpha as a UITweener, blending linearly from fromAlpha to toAlpha on each
 * update. Begin sets up the tweener, and Hide is a coroutine that keeps the panel opaque with the
 * tween off for four seconds.
 */
using System.Collections;
using UnityEngine;
public class PaneAlphaTweener : UITweener {
	public UIPanel m_panel;

	public float fromAlpha;

	public float  toAlpha;

	public bool parentWhenFinished = false;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// For example, factor 0.25 from 0 to 1 gives alpha 0.25.
		m_panel.alpha = fromAlpha * (1 - factor) + toAlpha * factor;
		if (parentWhenFinished && isFinished)
		{
			m_panel.alpha = toAlpha;
		}
	}
	
	static public PaneAlphaTweener Begin (GameObject go, float duration, float to)
	{
		// The start alpha defaults to 1, which is fully opaque.
		return Begin(go, duration, 1, to);
	}
	
	static public PaneAlphaTweener Begin (GameObject go, float duration, float from, float to)
	{
		PaneAlphaTweener comp = UITweener.Begin<PaneAlphaTweener>(go, duration);
		if (comp.m_panel == null) comp.m_panel = go.GetComponent<UIPanel>();
		comp.fromAlpha = from;
		comp.toAlpha = to;
		
		// With zero or negative duration, the panel jumps straight to the end alpha.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

    public IEnumerator Hide()
    {
       
        this.enabled = false;
        m_panel = this.gameObject.GetComponent<UIPanel>();
        m_panel.alpha = 1.0f;
        yield return new WaitForSeconds(4);
        this.enabled = true;
    }

}

/*
 * Steps a highlight frame around the m_positionList slots on a real-time clock until it reaches a
 * stop slot. StartRotate resets state and sets m_endPos to -1, which never matches a slot. The
 * frame keeps circling until the caller sets m_endPos to a slot index, or to -2, which stops at
 * slot 0. Update drives RotateToNext, which moves one slot, enforces m_atLeastSquares full laps
 * before stopping and reports each slot to m_selChange. LotteryPanelEnd then plays the finish and
 * sends LotteryPanelRotateEnd to m_endRecer: 1 for a slot stop, 2 for -2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UILotteryPanelRotate : IgnoreTimeScale
{
	public delegate void OnSelChange(int idx);
	
	public UnityEngine.Transform[] m_positionList;
	public GameObject frame;
	public int m_endPos;
	private float m_delta = 0;
	public float m_rotateOneItemTime = 0.2f;
	public GameObject m_endRecer;
	public int m_atLeastSquares;
	
	private int m_squares = 0;	//记录跑过了几圈(大圈)
	private int currentPos = 0;	//记录当前所在格子
	private bool m_isRoate;
	
	public OnSelChange m_selChange = null;
	
	private List<float> m_waitTime = new List<float>();
	private int m_timeIdx = 0;
	
	// Use this for initialization
	void Start () {
		m_squares = 0;
		m_waitTime = new List<float>();

		// Per-step delays: the frame speeds up over the first three steps, holds 0.15s for twelve,
		// then slows. From step nineteen on, the last value of 0.3s is reused.
		m_waitTime.Add(0.26f);
		m_waitTime.Add(0.22f);
		m_waitTime.Add(0.2f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.15f);
		m_waitTime.Add(0.2f);
		m_waitTime.Add(0.22f);
		m_waitTime.Add(0.26f);
		m_waitTime.Add(0.3f);
	}
	
	public void StartRotate(OnSelChange selChange)
	{
		m_timeIdx = 0;
		// The callback is added to any existing one; EndRotate and the end coroutine clear the
		// delegate.
		m_selChange += selChange;
		m_isRoate = true;
		m_squares = 0;
		currentPos = 0;
		m_delta = 0f;
		
		UpdateRealTimeDelta();
		frame.transform.localPosition = new Vector3(m_positionList[currentPos].localPosition.x,m_positionList[currentPos].localPosition.y,-100f);
		frame.SetActive(true);
		m_endPos = -1;
	}
	
	public void EndRotate()
	{	
		m_selChange = null;	
		m_isRoate = false;
		m_squares = 0;
		currentPos = 0;
		frame.SetActive(false);
		m_endPos = -1;
	}
	
	private IEnumerator LotteryPanelEnd()
	{
		yield return new WaitForSeconds(0.2f);
		
		if (m_endPos == -2)
		{
			frame.SetActive(false);
			
			m_selChange = null;
			if (m_endRecer != null)
			{
				m_endRecer.SendMessage("LotteryPanelRotateEnd", 2, SendMessageOptions.DontRequireReceiver);
			}
		}
		else 
		{
			// Pulses the chosen slot and the frame to 1.2 times their size over 0.25s and back,
			// then waits before hiding the frame.
			Vector3 oldScale = m_positionList[m_endPos].localScale;
			Vector3 oldFrameScale = frame.transform.localScale;
			iTween.ScaleTo(m_positionList[m_endPos].gameObject, new Vector3(1.2f * oldScale.x, 1.2f * oldScale.y,oldScale.z ), 0.25f);
			iTween.ScaleTo(frame, new Vector3(1.2f * oldFrameScale.x, 1.2f * oldFrameScale.y,oldScale.z ), 0.25f);
			yield return new WaitForSeconds(0.25f);
			iTween.ScaleTo(m_positionList[m_endPos].gameObject, new Vector3(oldScale.x, oldScale.y,oldScale.z), 0.25f);
			iTween.ScaleTo(frame, new Vector3(oldFrameScale.x, oldFrameScale.y,oldScale.z), 0.25f);
			
			yield return new WaitForSeconds(0.55f);
			
			frame.SetActive(false);
			
			m_selChange = null;
			if (m_endRecer != null)
			{
				m_endRecer.SendMessage("LotteryPanelRotateEnd", 1, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private void RotateToNext()
	{
		m_timeIdx ++;
		
		//至少m_atLeastSquares圈，此刻不能停止
		if (m_squares < m_atLeastSquares)
		{
			currentPos ++;
			//跑完一圈  回到原点
			if (currentPos > m_positionList.Length - 1)
			{
				currentPos = 0;
				m_squares ++;
				
				frame.transform.localPosition = new Vector3(m_positionList[currentPos].localPosition.x,m_positionList[currentPos].localPosition.y,-100f);
				
				// During the minimum laps a stop is checked only when a lap completes, so only
				// slot 0 or -2 can end here. With 8 slots, two laps and m_endPos 3, the frame
				// stops after 16 plus 3 steps.
				if (m_squares < m_atLeastSquares)
				{
					
				}
				else
				{
					//跑够圈数的情况
					if (currentPos == m_endPos)
					{
						StartCoroutine("LotteryPanelEnd");
						m_isRoate = false;
					}
					//盲抽第一格的情况
					else if (m_endPos == -2)
					{
						StartCoroutine("LotteryPanelEnd");
						m_isRoate = false;
					}
				}
			}
			else 
			{
				frame.transform.localPosition = new Vector3(m_positionList[currentPos].localPosition.x,m_positionList[currentPos].localPosition.y,-100);
			}
		}
		else 
		{
			currentPos ++;
			//跑完一圈  回到原点
			if (currentPos > m_positionList.Length - 1)
			{
				currentPos = 0;
				m_squares ++;
			}
			
			frame.transform.localPosition = new Vector3(m_positionList[currentPos].localPosition.x,m_positionList[currentPos].localPosition.y,-100);
			
			if ( currentPos == m_endPos)
			{
				StartCoroutine("LotteryPanelEnd");
				m_isRoate = false;
			}
		}
		
		if (m_selChange!=null)
		{
			m_selChange(currentPos);
		}
	}

	void Update () {
		if (m_isRoate)
		{
			// The real-time delta keeps the spin independent of time scale. Subtracting the wait
			// keeps the remainder, and at most one step runs per frame.
			m_delta += UpdateRealTimeDelta();
			
			float waitTime ;
			if (m_timeIdx >= m_waitTime.Count)
			{
				waitTime = m_waitTime[m_waitTime.Count-1];	
			}
			else
			{
				waitTime = m_waitTime[m_timeIdx];
			}
			
			if (m_delta > waitTime)
			{
				m_delta -= waitTime;
				RotateToNext();
			}
		}
	}
}

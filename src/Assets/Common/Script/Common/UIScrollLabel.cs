/*
 * Shows text labels in a UITable and, while there are more than m_scrollNum, rotates them every
 * m_stopSecond seconds. Each rotation destroys the first label and appends a copy of it at the
 * end. AddLabel clears the table first and must be run as a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TaltaNex.Resource;

[RequireComponent (typeof (UITable))]
public class UIScrollLabel : MonoBehaviour {
	private int m_scrollNum;
	private UITable m_table;
	private Transform m_TableTransform;
	
	private int m_TableLayer = -1;
	public float m_stopSecond;
	private float m_deltaTime = 0;
	
	
	public void SetScrollNum(int num){
		m_scrollNum = num;
	}
	
	private UITable GetTable(){
		if(m_table == null){
			m_table = gameObject.GetComponent<UITable>();
		}
		return m_table;
	}
	
	/// <summary>
	/// Removes the SpringPanel on this object and destroys every child before new items are added.
	/// </summary>
	private void StopSpring(){
		SpringPanel sp = gameObject.GetComponent<SpringPanel>();
		GameObject.Destroy(sp);
		CommonFunc.DestroyAllChild(transform);
	}
	
	private Transform GetTableTransform(){
		if(m_TableTransform == null){
			m_TableTransform = GetTable().transform;
		}
		return m_TableTransform;
	}
	
	private int GetTableLayer(){
		if(m_TableLayer == -1){
			m_TableLayer = GetTable().gameObject.layer;
		}
		return m_TableLayer;
	}
	
	private void AddOneRecordItem(string text){
		GameObject recordItem = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Lottery/RecordItem",
		                                                          GetTable().transform,
		                                                          new Vector3(0,0,-100));
		recordItem.name = "RecordItem";
		recordItem.transform.parent = GetTableTransform();
		recordItem.transform.localScale = new Vector3(20,20,1);
		UILabel label = recordItem.GetComponent<UILabel>();
		label.text = text;
		recordItem.layer = GetTableLayer();
	}
	
	public IEnumerator AddLabel(List<string> textList){
		StopSpring();
		for(int i=0;i<textList.Count;i++){
			AddOneRecordItem(textList[i]);
		}
		yield return new WaitForSeconds(0.1f);
		GetTable().Reposition();
	}
	
	private UILabel FindFirstLabel(){
		for(int i=0;i<GetTableTransform().childCount;i++){
			UILabel label = GetTableTransform().GetChild(i).GetComponent<UILabel>();
			if(label != null){
				return label;
			}
		}		
		return null;
	}
	
	private void Scroll(){
		UILabel item = FindFirstLabel();
		if(item != null){
			string text = item.text;
			GameObject.Destroy(item.gameObject);
			AddOneRecordItem(text);
			// Layout is requested through repositionNow rather than done now, because the
			// destroyed label stays a child until Destroy takes effect at the end of the frame.
			GetTable().repositionNow = true;
		}	
	}
	
	void Update () {
		m_deltaTime += Time.deltaTime;
		if(m_deltaTime >= m_stopSecond){
			// Subtracting keeps the leftover time, so with m_stopSecond 2 a frame ending at 2.1 s
			// leaves 0.1 s toward the next rotation. At most one rotation happens per frame.
			m_deltaTime -= m_stopSecond;
			if(GetTable().transform.childCount > m_scrollNum){
				Scroll();
			}
		}
	}
}

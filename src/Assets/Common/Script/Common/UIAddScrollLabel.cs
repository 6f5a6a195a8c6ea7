/*
 * Appends text labels to a UITable and, once more than maxLabelNum have been added, drops the
 * oldest one, keeping the table's mSortedChildren list in step with the created objects. AddLabel
 * is a coroutine and must be run with StartCoroutine. The getters cache the table, its transform
 * and its layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (UITable))]
public class UIAddScrollLabel : MonoBehaviour {

	private UITable m_table;
	public int maxLabelNum;
	private int labelNum = 0;
	private Transform m_parentTransform;
	/// <summary>
	/// -1 marks the layer as not yet read, since valid layers are 0 to 31.
	/// </summary>
	private int m_parentTransformLayer = -1;
	
	private Transform GetParentTransform(){
		if(m_parentTransform == null){
			m_parentTransform = GetTable().transform;
		}
		return m_parentTransform;
	}
	
	private int GetParentLayer(){
		if(m_parentTransformLayer == -1){
			m_parentTransformLayer = GetTable().gameObject.layer;
		}
		return m_parentTransformLayer;
	}
	
	private UITable GetTable(){
		if(m_table == null){
			m_table = gameObject.GetComponent<UITable>();
		}
		return m_table;
		
	}
	
	private void AddOneLabel(string text){
		GameObject scrollLabel = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/Lottery/RecordItem",
		                                                           GetParentTransform(),
		                                                           new Vector3(0,0,-100));
		scrollLabel.name = "ScrollLabelItem";
		scrollLabel.transform.localScale = new Vector3(20,20,1);
		UILabel label = scrollLabel.GetComponent<UILabel>();
		label.text = text;
		scrollLabel.layer = GetParentLayer();
		// Appended to mSortedChildren so that FindFirstLabel treats the earliest added item as the
		// oldest.
		GetTable().mSortedChildren.Add(scrollLabel.transform);		
	}
	
	public IEnumerator AddLabel(List<string> textList){
		for(int i=0;i<textList.Count;i++){
			AddOneLabel(textList[i]);
		}
		yield return new WaitForSeconds(0.1f);
		labelNum +=  textList.Count;
		// Only one label is removed per call. With maxLabelNum 5 and 4 labels shown, adding 3
		// gives 7, one is removed, and 6 remain.
		if(labelNum > maxLabelNum){
			AlwaysScrollOneLabel();
		}
		yield return new WaitForSeconds(0.1f);		
		GetTable().Reposition();
	}

	private Transform FindFirstLabel(){
		List<Transform> childList = GetTable().mSortedChildren;
		if(childList.Count > 0){
			return childList[0];
		}
		return null;
	}
	
	private void AlwaysScrollOneLabel(){
		Transform labelItem = FindFirstLabel();
		if(labelItem != null){
			GetTable().mSortedChildren.RemoveAt(0);
			GameObject.Destroy(labelItem.gameObject);
			labelNum --;
		}	
	}
	
}

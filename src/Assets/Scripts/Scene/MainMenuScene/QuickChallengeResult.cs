/*
 * Puts its GameObject on LayerManager's special common layer when it starts and takes it off again
 * when destroyed.
 */
using UnityEngine;

public class QuickChallengeResult : MonoBehaviour 
{
	void Start()
	{
		LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject,true);
	}
	
	void OnDestroy()
	{
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
	}
}

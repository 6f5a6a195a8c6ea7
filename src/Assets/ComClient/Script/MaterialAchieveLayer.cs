/*
 * An info popup that registers with LayerManager as a special layer while it exists, shows the
 * text given to init and destroys itself on exit.
 */
using UnityEngine;

public class MaterialAchieveLayer : MonoBehaviour {

	public UILabel contentInfo;

	// Use this for initialization
	void Start () {
		LayerManager.getInstance().addSpecialLayer(gameObject);
	}

	void OnDestroy(){
		LayerManager.removeSpecialLayer(gameObject);
	}
	
	public void init (string info) {
		contentInfo.text = info;
	}

	public void OnExit(){
		Debug.Log("------ OnExit  --------");
		Destroy(gameObject);
	}
}

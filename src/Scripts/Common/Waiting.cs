using UnityEngine;

// Waiting...页面

public class Waiting : MonoBehaviour
{

    static GameObject mWaitingGo = null;
	// Use this for initialization
	void Start () {
	 
	}
	
    public static void ShowWaiting()
    {
        if (mWaitingGo == null)
        {
            mWaitingGo = CommonFunc.CreateGameObjectByPath("Prefab/Common/Waiting/Waiting",null,new Vector3(10000,0,-20));
			//To avoid events of layer down laying this layer,we add a layer which locates in the background,but in the foreground
			//of the layer affected by events.
			//Other pages ,whose layer level is on the top of this layer must be closed before this layer's deleted.
			LayerManager.getInstance().addTopLayer(mWaitingGo);
        }

    }

    public static bool IsInWaiting()
    {
        return mWaitingGo != null;
    }
    
    public static void HideWaiting()
    {
        if (mWaitingGo)
        {
            GameObject.Destroy(mWaitingGo);
			LayerManager.removeTopLayer(mWaitingGo);
            mWaitingGo = null;
        }
    }
}

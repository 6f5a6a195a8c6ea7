/*
 * Base handler for the back key. The default DealBackKey only writes a log line.
 */
using UnityEngine;

public class BackDeal : MonoBehaviour {
	public virtual void DealBackKey()
	{
		Debug.Log ("Default DealBackKey");
	}
}

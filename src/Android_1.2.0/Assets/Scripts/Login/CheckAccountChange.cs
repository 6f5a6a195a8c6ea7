/*
 * Polls the native helper about once per second. When it reports a changed login account, the flag
 * is cleared before the login scene loads, so the reload is triggered only once.
 */
using UnityEngine;
using TaltaNex.NativeCode;
public class CheckAccountChange : MonoBehaviour {
	
	private float m_checkSepTime = 0;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_checkSepTime += Time.deltaTime;
		if(m_checkSepTime >= 1.0f)
		{
			m_checkSepTime = 0;
			if(JR_NativeHelper.getInstance().getIsLoginAccountChange() == true)
			{
				Debug.Log("getIsLoginAccountChange == true" );
				JR_NativeHelper.getInstance().setIsLoginAccountChange(false);
				CommonFunc.LoadNewLevel("LoginScene");
			}
		}
	}
}

/*
 * Initialises the TaltaNex library, enables its logging and error output, and initialises the
 * network manager with the assembly holding LoginReq. A static flag limits this to once per
 * process.
 */
using UnityEngine;

using TaltaNex;
using TaltaNex.Network;

public class InitGameLib : MonoBehaviour {
	static bool m_init = false;
	
	void InitJRGamelibSettings()
	{
		TaltaNexLib.init();
		
		TaltaNexLib.enableLog();
		
		TaltaNexLib.enableError();
		
		JR_NetworkManager.getInstance().init(typeof(LoginReq).Assembly);
	}
	// Use this for initialization
	void Awake () 
	{
		if (m_init == false)
		{
			InitJRGamelibSettings();
			m_init = true;
		}
	}
}

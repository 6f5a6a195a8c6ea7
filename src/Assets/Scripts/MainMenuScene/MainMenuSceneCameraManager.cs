/*
 * Lazily created singleton that holds one camera. Scene setup stores it and other components read
 * it back.
 */
using UnityEngine;

public class MainMenuSceneCameraManager {

	private static MainMenuSceneCameraManager m_Instance;
	private Camera m_Use;
	
	public static MainMenuSceneCameraManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new MainMenuSceneCameraManager();
		}
		return m_Instance;
	}

	public void SetCamera(Camera far)
	{
		m_Use = far;
	}

	public Camera GetUsedCamera()
	{
		return m_Use;
	}
}

/*
 * Keeps the name of the level to load next and switches to the loading scene, which reads that
 * name back to start the real load.
 */
using UnityEngine;

public class AsynLoadingSceneManager {
  public static string m_loadLevelName;

  private static AsynLoadingSceneManager m_Instance;

  public static AsynLoadingSceneManager GetInstance() {
    if (m_Instance == null) {
      m_Instance = new AsynLoadingSceneManager();
    }

    return m_Instance;
  }

  public void ShowLoading(string loadLevelName) {
    m_loadLevelName = loadLevelName;

    Application.LoadLevel("LoadingScene");
  }

  public string GetTargetLevelName() {
    return m_loadLevelName;
  }
}

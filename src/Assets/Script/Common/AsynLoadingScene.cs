/*
 * Shows a loading prefab under this object on start, then a coroutine loads the level named in
 * AsynLoadingSceneManager without blocking the frame.
 */
using UnityEngine;
using System.Collections;

public class AsynLoadingScene : MonoBehaviour {
  private AsyncOperation async;

  void Start() {
    CommonFunc.CreateGameObjectByPath("Prefab/Common/Loading/Loading", this.transform,

    new Vector3(0, 0, 0));

    StartCoroutine(loadScene());
  }

  IEnumerator loadScene() {
    async = Application.LoadLevelAsync(AsynLoadingSceneManager.GetInstance().GetTargetLevelName());

    yield return async;
  }
}

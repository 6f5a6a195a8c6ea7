/*
 * Registers its GameObject on the special common layer at Start and removes it again on destroy.
 */
using UnityEngine;

public class UITransparentMaskLayer : MonoBehaviour {
    void Start() {
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
    }

    void OnDestroy() {
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }
}

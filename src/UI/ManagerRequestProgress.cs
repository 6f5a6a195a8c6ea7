/*
 * Static front end for one progress bar at a time. show creates the RequestProgress prefab on the
 * special common layer and starts it; resposeReceived lets it finish its last stretch; hide takes
 * it off the layer and destroys it. The static field holds only the most recently shown bar.
 */
using UnityEngine;

public class RequestProgress {
    private static ManagerProgress progressManager = null;

    public static void show(string tipStr, float totalTime, ManagerProgress.ProgressFinishedNotify notify) {
        GameObject progress = CommonFunc.CreateGameObjectByPath("Prefab/Common/RequestProgress/RequestProgress", null, new Vector3(5000.0f, 0.0f, -20.0f));
        LayerManager.getInstance().addOnSpeicalCommonLayer(progress, true);
        progressManager = progress.GetComponent<ManagerProgress>();
        progressManager.initProgress(tipStr, totalTime, notify);
    }

    public static void resposeReceived() {
        // Unity's bool conversion is false both for null and for destroyed objects, so a bar
        // already gone is skipped.
        if(progressManager) {
            progressManager.goOnProgressRest();
        }
    }

    public static void hide() {
        if(progressManager) {
            LayerManager.removeOnSpeicalCommonLayer(progressManager.gameObject);
            progressManager.destroySelf();
            // Cleared so later resposeReceived or hide calls do nothing until show runs again.
            progressManager = null;
        }
    }
}

/*
 * Forces a full garbage collection every 600 frames, except on iPhone, the OSX player and the OSX
 * editor.
 */
using UnityEngine;

public class GC : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 600 == 0)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer && Application.platform != RuntimePlatform.OSXEditor)
            {
                // Written as System.GC because this class's own name GC would otherwise be
                // resolved first.
                System.GC.Collect();
            }
        }
	}
}

/*
 * Marks a scene object as a guide click target whose stepId is matched against the current guide
 * step.
 */
using UnityEngine;

public class GuideClickObject : MonoBehaviour {
    public int stepId;
}

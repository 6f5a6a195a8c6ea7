/*
 * Shows a task-complete tip prefab from Resources, first destroying any previous tip held by this
 * static reference.
 */
using System;
using UnityEngine;


public class TaskCompleteTip : MonoBehaviour
{
    private static GameObject tipObj;

    public static void showTip()
    {
        if (tipObj != null)
        {
            GameObject.Destroy(tipObj);
            tipObj = null;
        }
        tipObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/MainMenuScene/TaskLayer/TaskCompleteTip"));
    }
}

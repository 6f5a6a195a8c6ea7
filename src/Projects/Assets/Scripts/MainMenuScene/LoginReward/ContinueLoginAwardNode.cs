/*
 * Forwards its button click to the assigned login panel as a GetAward message.
 */
using UnityEngine;

public class ContinueLoginAwardNode : MonoBehaviour {

    [HideInInspector]
    [SerializeField]
    public GameObject ContinueLoginPanel;

    void GetAwardButtonClick()
    {
        ContinueLoginPanel.SendMessage("GetAward");
    }
}

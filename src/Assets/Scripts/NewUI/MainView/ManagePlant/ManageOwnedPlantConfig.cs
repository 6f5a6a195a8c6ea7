/*
 * Defines two integer codes for whether a plant cell can be clicked.
 */
using UnityEngine;

public class ManageOwnedPlantConfig : MonoBehaviour
{
    public const int PLANT_CAN_CLICK = -1;
    public const int PLANT_CAN_NOT_CLICK_DRAGGING = 0;
}

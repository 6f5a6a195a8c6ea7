/*
 * Exposes one static, program-wide GameObject slot for the scroll message layer.
 */
using UnityEngine;

public class ScrollMsgLayerGlobeConfig {
    public static GameObject m_ScrollMsgLayer;
}

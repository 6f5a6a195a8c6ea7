/*
 * Holds a cell's index together with its lock and background sprite references.
 */
using UnityEngine;

public class CellIndex : MonoBehaviour
{
    public int m_index;
    public UISprite m_lock;
    public UISprite m_bg;
}

/*
 * Egg animation setup: the state enum used by EggAnimationManager, and one array of effect objects
 * per state, switched on only while that state plays.
 */
using UnityEngine;

public class EggAnimationConfig {

    public enum EggAnimationType
    {
        IDLE = 0,
        WAIT = 1,
        BOMB = 2,
        ALL = 3
    }
}

public class EggAnimation : MonoBehaviour
{
    public float Bomb_Time;
  
    public Camera m_camera;
    
    public GameObject[] Idle_Effect_Objects = new GameObject[0];

    public GameObject[] Wait_Effect_Objects = new GameObject[0];

    public GameObject[] Bomb_Effect_Objects = new GameObject[0];
}

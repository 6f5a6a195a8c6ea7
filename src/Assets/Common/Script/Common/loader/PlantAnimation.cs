/*
 * A data-only component whose public fields are set in the Inspector and read by other code; it
 * declares no Unity callbacks or methods.
 */
using UnityEngine;

// 挂在精灵模型上，由美术在预制体里配置：相机、血条挂点、各动作的特效和音效
public class PlantAnimation : MonoBehaviour
{
    // 展示模型用的相机
    public Camera CameraAnchorPoint;
    // 血条和飘字的挂点
    public GameObject HpBarAnchorPoint;
    // 攻击动作开始到命中的时间
    public float Attack_Prelude;

    public GameObject[] Idle_Effect_Objects;
    public GameObject[] Attack_Effect_Objects;
    public GameObject[] Defense_Effect_Objects;
    public GameObject[] Dead_Effect_Objects;
    public GameObject[] Skill_Effect_Objects;

    public int Sound_Attack_Id;
    public int Sound_Dead_Id;
}

/*
 * On Awake, stores a local card image path and fixed test account details in global singletons.
 */
using UnityEngine;

public class GameTest : MonoBehaviour
{
    void Awake()
    {
        //登录图片读取
        GlobalConfig.GetInstance().SetTCardResPath("E:/PlatWarUnity/Assets/Res/Image");

          //玩家登录
        UserAccountData.GetInstance().SetJoyUserAccountData(10003372, "YOUR_USER_TOKEN");



    }
  
}

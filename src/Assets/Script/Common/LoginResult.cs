using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;


    /// <summary>
    /// 游戏平台登陆返回的信息
    /// </summary>
    class LoginResult
    {
        /// <summary>
        /// 第三方平台用户名
        /// string
        /// </summary>
        public string thirdUserId;

        /// <summary>
        /// 第三方平台token应该长度不超过100个字符
        /// string
        /// </summary>
        public string thirdUserToken;

        /// <summary>
        /// 第三方验证安全串,服务器端通过该字符串验证登陆用户是否合法
        /// string
        /// </summary>
        public string thirdUserSecurityKey;

        /// <summary>
        /// 自定义字段
        /// </summary>
        public Dictionary<string, string> customRet;
    }

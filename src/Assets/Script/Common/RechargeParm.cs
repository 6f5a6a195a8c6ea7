/*
 * Plain holder for one recharge request's fields, with customParms for extra key-value pairs. It
 * has no behavior, and the shown recharge call takes a JR_NativeRechargeParm instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class RechargeParm
{
    public short  zoneId;               //区服Id
    public string appUserId;            //游戏平台用户名
    public string appOrderId;           //游戏平台充值订售号
    public string thirdUserId;          //第三方平台用户号
    public string thirdUserToken;       //第三方平台token应该长度不超过100个字符
    public int    productId;            //商品ID
    public string productName;          //该档充值商品的中文描述2010，长度1到12个中文大小的长度2-24
    public int    rechargeAmount;       //该档充值商品的金额,表示价永是几元钱,单位为元(RMB),以字符串表示，如：＂2“,整数
    public string Sign;                 //验签字符串验签规则由游戏平台和第三方平台协商定义,注意处理编码问题
    public string payDesc;              //额外支付描述信息
                                        //自定义字段
    public Dictionary<string, string> customParms;
}

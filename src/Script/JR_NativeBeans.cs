/*
 * Plain data classes exchanged with the native layer: a third-party login result, recharge
 * parameters that include a custom string dictionary, and a recharge result. JR_NativeMircoPayParm
 * has no fields.
 */
using System.Collections.Generic;

namespace TaltaNex.NativeCode
{
	// 第三方登录结果(原生层返回的json)
	public class JR_NativeLoginResult
	{
		public string thirdUserId;
		public string thirdUserToken;
		public string thirdUserSecurityKey;
	}
	
	// 充值参数(转成json传给原生层)
	public class JR_NativeRechargeParm
	{
		/// <summary>
		/// zoneId is a short here, so zone ids above 32767 do not fit.
		/// </summary>
		public short zoneId;
		public string appUserId;
		public string appOrderId;
		public string thirdUserId;
		public string thirdUserToken;
		public int productId;
		public string productName;
		public int rechargeAmount;
		public string Sign;
		public string payDesc;
		public Dictionary<string, string> customParms;
	}
	
	// 充值结果(原生层返回的json)
	public class JR_NativeRechargeResult
	{
		public string transactionId;
		public string appleVerifyList;
	}
	
	// 计费点支付参数(转成json传给原生层)
	public class JR_NativeMircoPayParm
	{
	}
}

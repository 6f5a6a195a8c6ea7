/*
 * Fills one recharge grid cell from a ChannelChargeInfo: the icon, a discount badge, the diamond
 * count and the price label.
 */
using UnityEngine;

public class ManageChargeCell : MonoBehaviour
{

	public const byte noDiscount = (byte)10;

	public UIIconManager icon;
	public UISprite payOff;
	public UILabel diamondNum;
	public UILabel rmbNum;
	
	public void initChargeCell(ChannelChargeInfo info)
	{
		this.icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, info.iconId);

		// A discount of 10 hides the badge, 7 to 9 select sprite "Pay_off_7" to "Pay_off_9", and
		// any other value hides it.
		if (info.discount == noDiscount) {
			this.payOff.gameObject.SetActive (false);
		} else if (info.discount == 7 || info.discount == 8 || info.discount == 9) {
			this.payOff.spriteName = "Pay_off_" + info.discount;
		} else {
			this.payOff.gameObject.SetActive (false);
		}

		this.diamondNum.text = info.diamond.ToString();
		// NGUI colour tags wrap the text, and [-] ends each colour.
		this.rmbNum.text = "[D7F4A9]" + StringInfo.getString(StringInfo.STR_ONLY_SELL) + "[-]  [FDE205]￥" + info.moneyRMB + "[-]";
	}
}

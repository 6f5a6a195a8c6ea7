/*
 * Shows a product's pay-type icon, its name with a quantity, and the total price. An activity
 * product is first converted to a ProductInfo, so both inputs share one path.
 */
using UnityEngine;

public class ShopItemSimpleInfo : MonoBehaviour
{
	
	public UILabel mTotalPrice;
	public UISprite mPayTypeSprite;
	public UILabel m_title;
	public ProductInfo m_productInfo;

	public void SetInfo(ProductActivity productActivity)
	{
		ProductInfo activityProductInfo = CommonFunc.ProductActivityToProductInfo(productActivity);
		SetInfo(activityProductInfo);
	}
	
	//使用productInfo设置商品信息
	public void SetInfo(ProductInfo productInfo)
	{
		SetPayType(productInfo.productPayType);
		m_productInfo = productInfo;
		// The quantity starts at 1 and is wrapped in an NGUI colour tag.
		SetTitle(m_productInfo.productName+ "[00ff00] x" + 1 + "[-]");
		SetTotalPrice(m_productInfo.discountProductPrice);
	}
	
	//改变购买数量时改变商品信息
	public void ChangeItemPriceInfo(int count)
	{
		// SetInfo must be called first, because this reads m_productInfo. The total is the
		// discounted unit price times count, so 30 with count 3 gives 90.
		SetTitle(m_productInfo.productName + "[00ff00] x" + count+ "[-]");
		SetTotalPrice(m_productInfo.discountProductPrice * count);
	}
	
	//设置图标
	private void SetPayType(int payType)
	{
		CommonFunc.SetPayType( mPayTypeSprite, payType );
	}
	
	//设置商品名称信息
	private void SetTitle(string title)
	{
		m_title.text = title;
	}
	
	//设置商品总价
	private void SetTotalPrice(int totalPrice)
	{
		mTotalPrice.text = totalPrice.ToString();
	}
	
	//隐藏
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
	
	//显示
	public void Show()
	{
		this.gameObject.SetActive(true);
	}
}

/*
 * Caches shop products per shop kind and tracks paging, so the shop can tell whether to fetch
 * more. AddInfoById routes a product to the package, magic or honour list by
 * UIShopLayer.SHOP_TYPE; materials go only through AddMaterial and have no paging. For package,
 * magic and honour, SetCurrentPage and SetMaxPage record progress and IsNeedUpdate compares the
 * two. The lists are created once in the constructor, only appended to, and handed directly to
 * callers, and they are lost when Destroy drops the instance.
 */
using System.Collections.Generic;
using UnityEngine;

using TaltaNex.Beans;

public class ShopData
{
	//单例
	private static ShopData m_instance = null;
	
	//商品数据
	private List<ProductInfo> m_ShopPackage = null;
	private List<ProductInfo> m_ShopMagicList = null;
	private List<ProductInfo> m_ShopMaterialList = null;
	private List<ProductInfo> m_ShopHonourList = null;
	
	//当前所在的页数
	private int m_packagePage = 0;
	private int m_magicPage = 0;
	private int m_hornorPage = 0;
	
	//最大页数
	private int m_packageMaxPage = 0;
	private int m_magicMaxPage = 0;
	private int m_hornorMaxPage = 0;
	
	
	private ShopData()
	{
		m_ShopPackage = new List<ProductInfo>();
		m_ShopMagicList = new List<ProductInfo>();
		m_ShopMaterialList = new List<ProductInfo>();
		m_ShopHonourList = new List<ProductInfo>();
	}
	
	//get
	public static ShopData GetInstance()
	{
		//不存在则创建
		if (m_instance == null)
		{
			m_instance = new ShopData();
		}
		
		return m_instance;
	}
	
	//destroy
	public static void Destroy()
	{
		if (m_instance == null)
			return;
		
		Debug.Log("ShopData destroy");
		m_instance = null;
	}
	
	//向相应的商店表添加数据
	public void AddInfoById(UIShopLayer.SHOP_TYPE type, ProductInfo info)
	{
		// A type other than these three is ignored, and the product is not stored.
		if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_PACKAGE)
		{
			GetInstance().AddPackage(info);
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_MAGIC)
		{
			GetInstance().AddMagic(info);
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_HORNOR)
		{
			GetInstance().AddHonour(info);
		}
	}
	
	//在商品表添加某个商店的数据
	private void AddPackage(ProductInfo info)
	{
		m_ShopPackage.Add(info);
	}
	
	//获取商店表的数据
	public List<ProductInfo> GetPackageList()
	{
		// Returns the cached list itself, so a caller's changes alter the cache.
		return m_ShopPackage;
	}
	
	//在商品表添加某个商店的数据
	private void AddMagic(ProductInfo info)
	{
		m_ShopMagicList.Add(info);
	}
	
	//获取商店表的数据
	public List<ProductInfo> GetMagicList()
	{
		return m_ShopMagicList;
	}
	
	//在素材表添加数据
	public void AddMaterial(ProductInfo info)
	{
		m_ShopMaterialList.Add(info);
	}
	
	//获取素材表的数据
	public List<ProductInfo> GetMaterialList()
	{
		return m_ShopMaterialList;
	}
	
	//在商品表添加某个商店的数据
	private void AddHonour(ProductInfo info)
	{
		m_ShopHonourList.Add(info);
	}
	
	//获取商店表的数据
	public List<ProductInfo> GetHonourList()
	{
		return m_ShopHonourList;
	}

	//判断是否需要更新
	private bool IsNeedUpdateByPageAndMaxPage(int mCurrentPage, int maxPage)
	{
		// Page 0 means no page has been fetched yet, so an update is needed even when maxPage is
		// also 0.
		if (mCurrentPage == 0)//没请求过数据
		{
			return true;
		}
		else if (mCurrentPage >= maxPage)//请求了全部的数据
		{
			return false;
		}
		else//还有后续的数据
		{
			return true;
		}
	}
	
	//设置前的记录页数
	public void SetCurrentPage(UIShopLayer.SHOP_TYPE type, int page)
	{
		// Other types are ignored, so materials keep no page.
		if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_PACKAGE)
		{
			m_packagePage = page;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_MAGIC)
		{
			m_magicPage = page;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_HORNOR)
		{
			m_hornorPage = page;
		}
	}
	
	//设置最大页数
	public void SetMaxPage(UIShopLayer.SHOP_TYPE type, int maxPage)
	{
		if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_PACKAGE)
		{
			m_packageMaxPage = maxPage;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_MAGIC)
		{
			m_magicMaxPage = maxPage;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_HORNOR)
		{
			m_hornorMaxPage = maxPage;
		}
	}
	
	//判断该商区是否已加载数据
	public bool IsNeedUpdate(UIShopLayer.SHOP_TYPE type)
	{
		if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_PACKAGE)
		{
			return IsNeedUpdateByPageAndMaxPage(m_packagePage, m_packageMaxPage);
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_MAGIC)
		{
			return IsNeedUpdateByPageAndMaxPage(m_magicPage, m_magicMaxPage);
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_HORNOR)
		{
			return IsNeedUpdateByPageAndMaxPage(m_hornorPage, m_hornorMaxPage);
		}
		// Any other shop type reports that no update is needed.
		return false;
	}
	
	//获取当前记录的页数
	public int GetCurrentPage(UIShopLayer.SHOP_TYPE type)
	{
		if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_PACKAGE)
		{
			return m_packagePage;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_MAGIC)
		{
			return m_magicPage;
		}
		else if (type == UIShopLayer.SHOP_TYPE.SHOP_TYPE_HORNOR)
		{
			return m_hornorPage;
		}
		else
		{
			// Unknown types log an error and fall back to page 0.
			Debug.Log("###ERROR:getCurrentPage type =" + type);
			return 0;
		}
	}
}

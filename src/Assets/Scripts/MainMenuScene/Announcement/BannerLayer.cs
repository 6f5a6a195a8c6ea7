/*
 * Shows the announcement banners as a horizontally dragged strip of images, with a row of page
 * dots that tracks which banner is centred. showBanner first builds the dots. With no banners, it
 * places the default banner in the grid and stops. Otherwise it removes cached images that no
 * banner uses and clones the default banner once per entry. Each clone's image comes from a cached
 * PNG under m_bannerPath when that file exists, or else from a download that is then written to
 * that cache. Update converts the panel's x position into a page index each frame and moves the
 * dot highlight through selectNewPage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class BannerLayer : MonoBehaviour {
	private List<AnnouncementBanner> m_bannerList;
	public GameObject       m_defaultBanner;

	private List<GameObject> m_pageList;
	public GameObject		 m_defaultPage;

	public UIPanel			m_picPanel;
	public UIGrid			m_picGrid;
	public UIGrid			m_pageGrid;

	/// <summary>
	/// Index of the dot currently highlighted. selectNewPage reads it to turn that dot off, so it
	/// must stay within m_pageList.
	/// </summary>
	private int oldPageIdx = 0;
	private double bannerWidth = 612;

	/// <summary>
	/// Banner images are cached in this folder as bannerId plus ".png". Both the loader and the
	/// cleanup rely on this exact path form.
	/// </summary>
	private string m_bannerPath = GlobalConfig.GetInstance().GetTCardResPath() + "AnnouncementBanner/";
	
	private void Update(){
		if (m_bannerList == null || m_bannerList.Count == 0) {
			return;
		}
		double x = m_picPanel.transform.localPosition.x;
		// Shifts x by half a page and divides by the page width. With a width of 612 and x = -700,
		// this gives |(-700-306)/612| = 1.64, truncated to page 1.
		int newPageIdx = (int)Mathf.Abs ((float)((x-bannerWidth/2)/bannerWidth));
		if( x >= -bannerWidth/2){
			newPageIdx = 0;
		}
		// The first and last pages are clamped. With 3 banners, any x at or right of -306 is page
		// 0, and any x at or left of -918 is page 2.
		if(x <= -(m_bannerList.Count-1)*bannerWidth + bannerWidth/2){
			newPageIdx = m_bannerList.Count-1;
		}

		if (oldPageIdx == newPageIdx) {
			return;
		}
		selectNewPage (newPageIdx);

	}

	public void showBanner(List<AnnouncementBanner> list){
		m_bannerList = list;
		showPageList ();
		// Dots are built before this check, so an empty list still has the single default dot.
		if (m_bannerList == null || m_bannerList.Count == 0) {
			m_defaultBanner.transform.parent = m_picGrid.transform;
			m_defaultBanner.transform.localPosition = Vector3.zero;
			m_picGrid.repositionNow = true;
			return;
		}
		deleteUnusedBannerInTCard ();
		for (int i = 0; i < m_bannerList.Count; i++) {
			GameObject item = (GameObject)Instantiate (m_defaultBanner);
			// Puts the index in front of the clone's name, so each clone's name starts with its
			// position in the list.
			item.name = i.ToString()+item.name;
			item.transform.parent = m_picGrid.transform;
			item.transform.localScale = m_defaultBanner.transform.localScale;
			item.transform.localPosition = Vector3.zero;
			if( i == m_bannerList.Count-1){
				m_picGrid.repositionNow = true;
			}

			// A cached file is read whole and decoded with LoadImage, which sizes the texture to
			// the image. A decode failure throws, and the catch passes the exception on.
			string fullPicPath = m_bannerPath + m_bannerList[i].bannerId + ".png";
			if(FileUtil.GetInstance().IsFileExist(fullPicPath)){
				Debug.LogError("loadBanner from TCard");
				byte[] b=null;
				try{
					FileInfo fileInfo = new FileInfo(fullPicPath);
					FileStream fs=fileInfo.Open(System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite);
					b=new byte[fileInfo.Length];
					fs.Read(b,0,b.Length);
					Texture2D texture = new Texture2D((int)transform.localScale.x, (int)transform.localScale.y, TextureFormat.ARGB4444, false);
					bool loadImageSuccess = texture.LoadImage(b);
					if(loadImageSuccess){
						item.GetComponent<UITexture>().mainTexture = (Texture)texture;
					}else{
						throw new System.Exception("loadBanner "+fullPicPath+" error");
					}
					
					//close
					fs.Close();
				}
				catch{
					throw;
				}
			}else{
				Debug.LogError("loadBanner from WWW");
				StartCoroutine(loadBannerTexture(item, m_bannerList[i]));
			}
		}
	}

	/// <summary>
	/// Waits for the download to finish. On success the texture is shown and saved as PNG under the
	/// cache path, so the next showBanner call loads it from the file. On error the item takes the
	/// default banner's texture.
	/// </summary>
	IEnumerator loadBannerTexture (GameObject item, AnnouncementBanner banner) {
		string url = banner.imgUrl;
		Debug.LogError("AnnouncementBanner URL=="+url);
		WWW www = new WWW (url);
		yield return www;
		
		if (www.error == null) {  
			Texture2D texture = www.texture;
			item.GetComponent<UITexture>().mainTexture = (Texture)texture;  
			string db_path = m_bannerPath + banner.bannerId + ".png";
			byte[] pic = texture.EncodeToPNG();
			FileUtil.GetInstance().CreateFile(db_path, pic);
		}else{
			Debug.LogError("loadBannerTextureError:"+www.error);
			item.GetComponent<UITexture>().mainTexture = m_defaultBanner.GetComponent<UITexture>().mainTexture;
		}
	}

	/// <summary>
	/// Dot 0 is the existing default page, and clones are added for indices 1 to count-1, so there
	/// is one dot per banner and at least one. The dot row is shifted left by half its total width,
	/// cellWidth times the dot count, to centre it. It is then reset to page 0.
	/// </summary>
	private void showPageList(){
		m_pageList = new List<GameObject> ();
		m_defaultPage.name = "0" + m_defaultPage.name;
		m_pageList.Add(m_defaultPage);
		if(m_bannerList != null && m_bannerList.Count != 0){
			for(int i = 1; i < m_bannerList.Count; i++){
				GameObject item = (GameObject)Instantiate (m_defaultPage);
				item.name = i.ToString()+item.name;
				item.transform.parent = m_pageGrid.transform;
				item.transform.localPosition = m_defaultPage.transform.localPosition;
				item.transform.localScale = m_defaultPage.transform.localScale;
				m_pageList.Add(item);
			}
		}
		m_pageGrid.repositionNow = true;
		double width = m_pageGrid.cellWidth * m_pageList.Count;
		m_pageGrid.transform.localPosition = new Vector3 ((float)( -width/2), -44, 0);

		selectNewPage (0);
	}

	private void selectNewPage(int idx){
		setPageShow (m_pageList[oldPageIdx], false);
		oldPageIdx = idx;
		setPageShow (m_pageList[idx], true);
	}

	private void setPageShow(GameObject pageObj, bool show){
		pageObj.transform.FindChild("Select").gameObject.SetActive(show);
	}

	/// <summary>
	/// Deletes every file in the cache folder whose full path does not exactly match m_bannerPath +
	/// bannerId + ".png" for some current banner. It is only called when the list is non-empty, so
	/// an empty list keeps the cache.
	/// </summary>
	private void deleteUnusedBannerInTCard(){
		if (FileUtil.GetInstance().IsFileExist(m_bannerPath)) {
						
					string[] bannerFileList = System.IO.Directory.GetFiles (m_bannerPath);

					for (int i = 0; i < bannerFileList.Length; i++) {
						bool isUsed = false;
						foreach (AnnouncementBanner banner in m_bannerList) {
							if (bannerFileList [i] == m_bannerPath + banner.bannerId + ".png") {
								isUsed = true;
							}
						}
						if (!isUsed) {
							System.IO.FileInfo fi = new System.IO.FileInfo (bannerFileList [i]);
							fi.Delete ();
						}
					}
				}
	}

}

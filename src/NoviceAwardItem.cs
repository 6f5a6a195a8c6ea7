/*
 * Drives one day slot of the novice award layer. setAwardInfo stores the goods, shows the day
 * number and button state, and picks an icon view for days below 7 or a pet view from day 7 on. A
 * pet of goods type 3 loads a plant model, and Update then polls each frame until the model's
 * child appears so the magic effect can be attached once. The detail popup and the state button
 * both report back to the owning NoviceAwardLayer.
 */
using UnityEngine;

public class NoviceAwardItem : MonoBehaviour
{
	private NoviceAwardLayer m_noviceAwardLayer;
	private	NoviceAwardGoods m_awardGoodsInfo;
	public	AtlasNum m_dayNo;
	public UIIconManager m_icon;
	public UIButton m_stateButton;
	public UISprite m_selectBg;
	public ManagePlantModel m_manageModel;
	public UILabel m_petName;
	private	bool loadingModel;

	void Update(){
		if (loadingModel) {
			loadMagicEffect();
		}
	}

	public void setAwardInfo(NoviceAwardLayer novice, NoviceAwardGoods info){
		m_awardGoodsInfo = info;
		m_noviceAwardLayer = novice;
		// Only the first state-2 item seen while currentDayNo is still 0 sets it, so that day
		// becomes the one the layer's claim request sends.
		if (m_awardGoodsInfo.awardGetState == 2 && novice.currentDayNo  == 0) {
			novice.currentDayNo = m_awardGoodsInfo.currentDay;
		}
		m_dayNo.SetValue (m_awardGoodsInfo .currentDay.ToString());
		// Needs m_noviceAwardLayer, assigned above, because the button message target is taken
		// from it.
		setStatusButton(m_awardGoodsInfo.awardGetState);
		if (m_awardGoodsInfo.currentDay < 7) {
			// 普通物品或卡片
			setNormalAwardUI(m_awardGoodsInfo);
		} else {
			// 植物
			setPetAwardUI(m_awardGoodsInfo);
		}
	}


	private void setNormalAwardUI(NoviceAwardGoods info){
		// Goods of type 3 are loaded by goodsRefValue; other types use the big icon id.
		if (info.goodsType != 3) {
			m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM,info.goodsBigIcon);
		}else{
			ResourceLoader.GetInstance ().GetIconById (info.goodsRefValue, m_icon.gameObject.GetComponent<UITexture> ());
		}
		m_selectBg.gameObject.SetActive (false);
		if (info.awardGetState == 2) {
			m_selectBg.gameObject.SetActive (true);
		}
	}

	private void setPetAwardUI(NoviceAwardGoods info){
		if (info.goodsType != 3) {
			m_manageModel.gameObject.SetActive(false);
			m_icon.transform.parent.gameObject.SetActive(true);
			m_icon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM,info.goodsBigIcon);
		}else{
			m_manageModel.gameObject.SetActive(true);
			m_icon.transform.parent.gameObject.SetActive(false);
			m_manageModel.initPlantModel(info.goodsRefValue);
			// 添加魔法特效需等宠物模型加载完毕后才可添加魔法特效
			loadingModel = true;
		}
		m_petName.text = info.goodsName;
	}

	private void loadMagicEffect(){
		// The loaded model may be named after the goods reference value or after the default
		// model, and either one ends the polling.
		Transform trans1 = m_manageModel.transform.FindChild (m_awardGoodsInfo.goodsRefValue + "(Clone)");
		Transform trans2 = m_manageModel.transform.FindChild ("default(Clone)");
		if (trans1 != null || trans2 != null) {
			GameObject go;
			if(trans1 != null){
				go = CommonFunc.AddMagicToPlant(trans1, m_awardGoodsInfo.goodsRefValue, 0.7f);
			}else{
				go = CommonFunc.AddMagicToPlant (trans2, m_awardGoodsInfo.goodsRefValue, 0.7f);
			}
			// Parenting under the model root keeps the effect with the model.
			go.transform.parent = m_manageModel.transform;
			loadingModel = false;
		}
	}

	// stateButton
	private void setStatusButton(byte state){
		// Sends the button's message to the layer object.
		m_stateButton.GetComponent<UIButtonMessage> ().target = m_noviceAwardLayer.gameObject;
		// 不可领取
		if (state == 1) { 
			m_stateButton.isEnabled = false;
			m_stateButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "7Day_Get_3"; 
			// 可领取
		}else if(state == 2){ 
			m_stateButton.isEnabled = true;
			m_stateButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "7Day_Get_2"; 
			// 已领取
		}else{ 
			m_stateButton.isEnabled = false;
			m_stateButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "7Day_Get_1"; 
		}
	}

	private void OnAwardDetail(GameObject clickObj){
		DropGoodsDetailItem detailItem = m_noviceAwardLayer.m_detail;
		if (!detailItem.gameObject.activeSelf) {
			detailItem.gameObject.SetActive(true);
		}
		// Requires currentDay to be between 1 and the length of m_detailPos.
		detailItem.transform.localPosition = m_noviceAwardLayer.m_detailPos[m_awardGoodsInfo.currentDay - 1].localPosition;
		detailItem.SetDetailContent (m_awardGoodsInfo.goodsName, m_awardGoodsInfo.goodsDesc, clickObj, 100f);
	}

	public void setAwardGetted(){
		// Uses the same look as state 1, which matches the state the data object gives a claimed
		// award.
		m_stateButton.isEnabled = false;
		m_stateButton.transform.GetChild(0).GetComponent<UISprite>().spriteName = "7Day_Get_3";
	}
}

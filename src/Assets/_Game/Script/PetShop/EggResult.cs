/*
 * Plays an egg-opening animation, then shows the card of the pet it produced. LuckyEggManager
 * calls initEggResult right after instantiating this prefab; that call spawns the egg and magic
 * prefabs under this object's parent, puts the egg's animation camera above layerCamera and starts
 * PlayEggAnimation. The coroutine plays WAIT then BOMB, destroys the spawned objects, swaps
 * egg_View for result_View and fills the widgets from the plant record. The back key leads to
 * OnExit, which removes the layer and destroys this object, and OnDestroy unregisters the back-key
 * handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 宠物拆蛋结果界面
/// </summary>
public class EggResult : BackDeal {

	public Camera layerCamera;

	public GameObject result_View;
	public GameObject egg_View;
	/// <summary>
	/// 宠物的名字
	/// </summary>
	public UILabel plantName;
	/// <summary>
	/// 宠物的种族类型图标
	/// </summary>
	public UISprite familyIcon;

	/// <summary>
	/// 种族类型名称
	/// </summary>
	public UILabel familyName;
	/// <summary>
	/// 攻击类型图标
	/// </summary>
	public UISprite attackTypeIcon;
	/// <summary>
	/// 攻击类型
	/// </summary>
	public UILabel attackTypeName;
	/// <summary>
	/// 宠物的描述
	/// </summary>
	public UILabel plantDesc;
	/// <summary>
	/// 宠物的星级
	/// </summary>
	public Transform starParent;
	/// <summary>
	/// 宠物头像容器
	/// </summary>
	public Transform iconParent;

	private int currentPlantId = 0;
	private EggAnimationManager eggAnimationManager;
	private GameObject eggMagic;


	void Start () 
	{
		BackDealManager.getInstance().Add(this);
		// Start runs after initEggResult when the creator calls it right after instantiating, so
		// hiding result_View here still comes before the coroutine reveals it.
		LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
		result_View.SetActive(false);
	}

	public override void DealBackKey()
	{
		OnExit();
	}


	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
	}

	private void OnExit()
	{
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
		Destroy(gameObject);
	}

	///<summary>
	///用宠物
	///</summary>
	private void OnGoToPlantScene()
	{
		PlantSceneStartTabInfo.getInstance().setStartPlantId(currentPlantId);
		CommonFunc.LoadNewLevel("PlantScene");
	}

	/// <summary>
	/// 初始化宠物结果界面
	/// </summary>
	public void initEggResult(int plantId,int eggId,float cameraDepth)
	{
		currentPlantId = plantId;
		layerCamera.depth = cameraDepth;

		this.eggMagic = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/EggMagic/EggMagic",transform.parent,Vector3.zero);
		GameObject egg = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/Egg/Egg" + eggId,transform.parent,Vector3.zero);
		this.eggAnimationManager = egg.AddComponent<EggAnimationManager>();
		Camera animationCamera = eggAnimationManager.getEggAnimation().m_camera;
		// Clearing only depth keeps layerCamera's image underneath, and a depth one higher draws
		// the egg on top; e.g. cameraDepth 3 gives the animation camera depth 4.
		animationCamera.clearFlags = CameraClearFlags.Depth;
		animationCamera.depth = layerCamera.depth + 1;

		//播放动画
		StartCoroutine(PlayEggAnimation());
	}

	private IEnumerator PlayEggAnimation()
	{
		float delayTime = 0.5f;
		float time = eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.WAIT);
		yield return new WaitForSeconds(time);

		time = eggAnimationManager.playAnimation(EggAnimationConfig.EggAnimationType.BOMB);
		yield return new WaitForSeconds(delayTime);

		// The egg and magic objects sit under this object's parent rather than under this object,
		// so they are destroyed here; OnExit destroys only this object.
		Destroy(eggAnimationManager.gameObject);
		Destroy(this.eggMagic);
		egg_View.SetActive(false);
		result_View.SetActive(true);
		showEggResultInfo();
	}

	private void showEggResultInfo()
	{
		cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(currentPlantId);
		// A missing plant record returns before the sound and widget updates, so result_View stays
		// shown with the prefab's own contents.
		if(null == plant)
		{
			Debug.LogError("initEggResult$no such plant");
			return;
		}
		SoundPlayer.getInstance().playSoundEffectById(16);
		plantName.text = plant.plant_name;
		familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(plant.family, 0);
		familyName.text = CommonFunc.GetPlantFamilyTextByFamily(plant.family);
		attackTypeIcon.spriteName = CommonFunc.GetAttackTypeIcon(plant.attact_type);
		attackTypeName.text = CommonFunc.GetPlantAttackTypeTextByAttackType(plant.attact_type);
		plantDesc.text = plant.plant_desc;
		// The x offset is -(max_plant_process - 1) / 2 * 25 with float division; e.g. 5 gives -50
		// and 4 gives -37.5.
		PlantStarManager.GetInstance().ShowPlantStar(plant,starParent,new Vector3(-(plant.max_plant_process - 1) / 2.0f * 25,0,0));
		GameObject icon = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode",iconParent,Vector3.zero);
		icon.GetComponent<IconNode>().initIconNode(plant.plant_icon, -1, plant.family);
	}
}

/*
 * A level-up popup that pushes itself as an on-special layer in Start and pops it in OnDestroy.
 * initLevelUpTip plays a sound, builds the title, and fills one label per prize, reusing the
 * template object as the first item.
 */
using UnityEngine;

public class LevelUpTip : MonoBehaviour 
{

	public UILabel tip;
	public UIGrid rewardGrid;
	public GameObject rewardItemPrefab;

	void Start () {
	
		LayerManager.getInstance ().addOnSpeicalCommonLayer (this.gameObject, true);
	}

	public void initLevelUpTip (PlayerUpgradeInfo info)
	{
        SoundPlayer.getInstance().playSoundEffectById(16);
		tip.text = StringInfo.getString (StringInfo.STR_LEVELUP_TIP_1) + info.level + StringInfo.getString (StringInfo.STR_LEVELUP_TIP_2);

		int prizeCount = info.prizeInfo.Count;

		// With no prizes, the template itself is destroyed so no empty row remains.
		if (prizeCount == 0)
		{
			Destroy (rewardItemPrefab);
		}

		for (int i = 0; i < prizeCount; i++)
		{
			// Item 0 reuses the template object; every later prize clones it under the grid.
			GameObject item = rewardItemPrefab;

			if (i != 0)
			{
				item = CommonFunc.CreateGameObject(rewardGrid.gameObject, rewardItemPrefab);
			}
			
			item.GetComponent<UILabel>().text = info.prizeInfo[i].prizeName + "x" + info.prizeInfo[i].prizeNum;
		}

		rewardGrid.Reposition();
	}

    void OnExit()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
    }

}

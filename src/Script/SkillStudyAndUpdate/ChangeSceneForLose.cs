/*
 * Button handlers that leave for another scene. Two of them first record which PlantScene tab to
 * open through PlantSceneStartTabInfo; the third loads the skill scene directly.
 */
using UnityEngine;

public class ChangeSceneForLose : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	private void PetEvolutionButtonClick()
	{
		// The tab is stored before the load, and the static singleton keeps it across the scene
		// change.
		PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.evolution);
		Application.LoadLevel("PlantScene");
	}
	
	private void PetMixButtonClick()
	{
		PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.mix);
		Application.LoadLevel("PlantScene");
	}
	
	private void UpgradeSkillButtonClick()
	{
		Application.LoadLevel("SkillStudyAndUpdateScene");
	}
}

/*
 * Lazily created static holder for the tab and plant id a plant scene should start with. As a
 * plain static object, it keeps its values across scene loads.
 */
using UnityEngine;

public class PlantSceneStartTabInfo{
	
	static private PlantSceneStartTabInfo m_instance = null;
	
	private PlantSceneStartTab plantSceneStartTab;
	private int plantId;
	
	public static PlantSceneStartTabInfo getInstance()
	{
		if(m_instance == null)
		{
			m_instance = new PlantSceneStartTabInfo();
		}
		return m_instance;
	}
	
	/// <summary>
	/// Drops the instance, so the next getInstance creates a fresh one with default values.
	/// </summary>
	public static void destroy()
	{
		if(m_instance == null)
		{
			return;
		}
		
		Debug.Log("PlantSceneStartTabInfo destroy");
		
		m_instance = null;
	}
	
	public void setPlantSceneStartTabInfo(PlantSceneStartTab tab)
	{
		plantSceneStartTab = tab;
	}
	
	public PlantSceneStartTab getPlantSceneStartTabInfo()
	{
		return this.plantSceneStartTab;
	}
	
	public void setStartPlantId(int id)
	{
		plantId = id;
	}
	
	public int getStartPlantId()
	{
		return plantId;
	}
}

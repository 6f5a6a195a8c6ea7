using UnityEngine;

public class BattleControl {
	private static BattleControl m_instance;
	
	public static BattleControl getInstance(){
		if(m_instance == null){
			m_instance = new BattleControl();
		}
		return m_instance;
	}
	
	public void speedUpGame(){
		Time.timeScale = 1.5f;
		Time.fixedDeltaTime = 1.5f;
	}
	
	public void NormalSpeedGame(){
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = 1.0f;
	}
	
}

using UnityEngine;

public class BattleControl {
	private static BattleControl m_instance;
	private float m_defaultFixedDeltaTime = Time.fixedDeltaTime;
	
	public static BattleControl getInstance(){
		if(m_instance == null){
			m_instance = new BattleControl();
		}
		return m_instance;
	}
	
	public void speedUpGame(){
		Time.timeScale = 1.5f;
		// Physics step grows with the time scale, e.g. 0.02 × 1.5 = 0.03 seconds.
		Time.fixedDeltaTime = m_defaultFixedDeltaTime * Time.timeScale;
	}
	
	public void NormalSpeedGame(){
		Time.timeScale = 1.0f;
		Time.fixedDeltaTime = m_defaultFixedDeltaTime;
	}
	
}

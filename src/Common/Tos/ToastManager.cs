/*
 * Holds one shared list of live toasts. GetIdx hands out increasing indices, reset once MoveToast
 * finds the list empty.
 */
using System.Collections.Generic;

public class ToastManager
{
    public static ToastManager instance = null;
	public static int mIdx = 0;
	List<Toast> m_toastList = new List<Toast>();

	public static ToastManager getInstance ()
	{
		if (instance == null) {
			instance = new ToastManager ();
		}
		return instance;
	}

	public int GetIdx(){
		return mIdx ++;
	}

	/// <summary>
	/// 每加入新的toast除newest外上一个往上移动
	/// </summary>
	public void MoveToast(){
		// Walks from the newest entry down, dropping null entries; the newest is moved up and
		// every older toast is destroyed.
		for(int i = m_toastList.Count - 1; i >= 0 ;i --){
			if(m_toastList[i] == null){
				m_toastList.RemoveAt(i);
				continue;
			}

			if(m_toastList.Count > 1){
				//中间的toast才消失
				if(i < m_toastList.Count - 1){
					m_toastList[i].destroy();
				}else{ //否则往上移动
					m_toastList[i].MoveUp();
				}
			}else{
				m_toastList[i].MoveUp();
			}
		}
		if(m_toastList.Count == 0){
			mIdx = 0;
		}
	}

	public void AddToast(Toast toast){
		m_toastList.Add(toast);
	}

	public void Del(Toast toast){
		m_toastList.Remove(toast);
	}
}

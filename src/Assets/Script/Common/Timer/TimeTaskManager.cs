/*
 * Runs registered BaseTimeTask components from one scene object, each task on its own child
 * GameObject. m_TaskList is kept sorted with TaskComparer. Every five seconds of frame time,
 * Update checks only the head task against the synchronized server time. If that task is due,
 * Update fires it and resorts the list, so at most one task runs per check.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeTaskManager : MonoBehaviour {
  private List<BaseTimeTask> m_TaskList;

  private static TimeTaskManager m_Instance;

  private float m_TaskTimer;

  void Awake() {
    m_TaskList = new List<BaseTimeTask>();
    m_TaskTimer = 0;
    m_Instance = this;
  }

  void Update() {
    m_TaskTimer += Time.deltaTime;

    // At 60 fps the timer passes 5 after about 300 frames, then resets to 0 whether or not a task
    // fires.
    if (m_TaskTimer >= 5) {
      m_TaskTimer = 0;
      if (m_TaskList.Count > 0 && m_TaskList[0].getNextRunTime() <= SynchroTimer.
      getInstance().getCurrectServerTime()) {
        m_TaskList[0].fireEvent(SynchroTimer.getInstance().getCurrectServerTime());
        m_TaskList.Sort(new TaskComparer());
      }
    }
  }

  void OnDestroy() {
    // Clearing the static reference makes the next getInstance build a fresh manager instead of
    // returning a destroyed one.
    m_Instance = null;
  }

  public static TimeTaskManager getInstance() {
    if (m_Instance == null) {
      GameObject go = CommonFunc.CreateGameLogic();
      m_Instance = go.GetComponent<TimeTaskManager>();
    }

    return m_Instance;
  }

  public int addTask<T>(int intervalSecond) where T : BaseTimeTask {
    GameObject timer = new GameObject();

    timer.transform.parent = this.gameObject.transform;

    timer.transform.localPosition = Vector3.zero;

    BaseTimeTask task = timer.AddComponent<T>();

    // Setting the first run time to the current server time makes a new task due at the next
    // check.
    task.initTimeTask(intervalSecond, SynchroTimer.getInstance().getCurrectServerTime());

    m_TaskList.Add(task);

    m_TaskList.Sort(new TaskComparer());

    // For example, a 30 second HeartbeatTimeTask object is named "[30]HeartbeatTimeTask".
    timer.name = "[" + intervalSecond + "]" + typeof(T);

    // The returned instance id is the taskId that delTask matches on.
    return task.GetInstanceID();
  }

  public int addTask<T>(GameObject taskGo, int intervalSecond) where T : BaseTimeTask {
    taskGo.transform.parent = this.gameObject.transform;

    taskGo.transform.localPosition = Vector3.zero;

    BaseTimeTask task = taskGo.AddComponent<T>();

    task.initTimeTask(intervalSecond, SynchroTimer.getInstance().getCurrectServerTime());

    m_TaskList.Add(task);

    m_TaskList.Sort(new TaskComparer());

    taskGo.name = "[" + intervalSecond + "]" + typeof(T);

    return task.GetInstanceID();
  }

  public void delTask<T>(GameObject taskGo, int taskId) where T : BaseTimeTask {
    for (int i = 0; i < m_TaskList.Count; i++) {
      if (m_TaskList[i].GetInstanceID() == taskId) {
        m_TaskList.RemoveAt(i);

        break;
      }
    }

    // The GameObject is destroyed even when no listed task matched the id.
    Destroy(taskGo);
  }

  public void clearAllTask() {
    foreach (BaseTimeTask task in m_TaskList) {
      Destroy(task.gameObject);
    }

    m_TaskList.Clear();
  }
}

/*
 * Base for periodic jobs run by TimeTaskManager. initTimeTask makes a task due at once, and each
 * fireEvent counts the run, schedules the next one an interval later and calls the subclass's
 * processEvent.
 */
using UnityEngine;

public abstract class BaseTimeTask : MonoBehaviour
{
    int m_TaskCount; // 任务执行次数
    
    int m_IntervalTime; // 任务重复间隔

    long m_NextRunTime; // 下一次执行时间
    
    bool m_Enable; // 任务是否生效

    //根据设定的间隔时间来执行相应的工作
    protected abstract void processEvent(int eventFireCount);

    public void initTimeTask(int intervalSecond , long systemTime) {
        this.m_NextRunTime = systemTime;
        this.m_IntervalTime = intervalSecond;
    }

    public void fireEvent(long time)
    {
        // The count is raised before processEvent, so the first call receives 1.
        this.m_TaskCount++;
        this.m_NextRunTime = time + m_IntervalTime;
        processEvent(m_TaskCount);
    }

	//获得下一个任务运行时间
	public long getNextRunTime() {
        return this.m_NextRunTime;
    }
    
    public bool isEnable()
    {
        return m_Enable;
    }

    public void setEnable(bool enable)
    {
        this.m_Enable = enable;
    }
}

/*
 * Keeps a clock in whole seconds since 1970 as a scene singleton. Awake seeds it from the device's
 * UTC time, and setCurrectServerTime overwrites it from a millisecond value. FixedUpdate then
 * moves it forward by each whole second of real time that passes, so getCurrectServerTime keeps
 * counting between syncs.
 */
using UnityEngine;
using System;

public class SynchroTimer : MonoBehaviour
{
    //定义瞬时时间，秒级，从1970年开始
    long m_CurrectServerTime;

    //定义计数器
    float m_TempTimer;

    private static SynchroTimer m_Instance = null;

    void Awake()
    {
        m_Instance = this;
        resetTimerToSystemTime();
        m_TempTimer = Time.realtimeSinceStartup;
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    public static SynchroTimer getInstance()
    {
        if (m_Instance == null)
        {
            GameObject go = CommonFunc.CreateGameLogic();
            m_Instance = go.GetComponent<SynchroTimer>();
        }

        return m_Instance;
    }


    /**
     * 把时间调整为系统时间
     */
    private void resetTimerToSystemTime()
    {
        //开始计算时间
        DateTime time = new DateTime(1970, 1, 1);
        DateTime now = DateTime.UtcNow;
        TimeSpan ts = new TimeSpan(now.Ticks - time.Ticks);
        this.m_CurrectServerTime = (long)ts.TotalSeconds;
    }

    void OnDestory()
    {
        m_Instance = null;
    }

    //设置时间
    public void setCurrectServerTime(long time)
    {
        // The input is in milliseconds, so 1500000000123 is stored as 1500000000 and the
        // sub-second part is dropped.
        m_CurrectServerTime = time / 1000;
    }

    //获取时间
    public long getCurrectServerTime()
    {
        return m_CurrectServerTime;
    }

    void FixedUpdate()
    {
        // Whole seconds of real time since the last advance. For example, 2.7 s elapsed gives 2,
        // and the clock only moves once this reaches 1.
        int tempTime = (int)(Time.realtimeSinceStartup - m_TempTimer);

        if (tempTime >= 1)
        {
            m_TempTimer = (long)(Time.realtimeSinceStartup);
            m_CurrectServerTime += tempTime;
        }
    }
}

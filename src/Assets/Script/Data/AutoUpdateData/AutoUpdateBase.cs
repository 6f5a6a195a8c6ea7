/*
 * Base class for data stores that track a refresh state and notify subscribers; subclasses raise
 * the event through OnDataChange.
 */
using UnityEngine;

public delegate void DataChangeNotify();

// 所有需要自动更新的数据的基类
// 增加通知机制
public class AutoUpdateBase {

    protected event DataChangeNotify m_DataChangeNotify;

    protected DataConfig.DATA_STATE m_DataState;
    protected object m_StateLock = new object();

    public AutoUpdateBase()
    {
        // New stores start DIRTY until a refresh sets another state.
        m_DataState = DataConfig.DATA_STATE.DIRTY;
    }
    
    public DataConfig.DATA_STATE GetDataStat()
    {
        return m_DataState;
    }

    public void SetDataState( DataConfig.DATA_STATE state)
    {
        // Writes are serialized on m_StateLock, while GetDataStat reads without it.
        lock (m_StateLock)
        {
            m_DataState = state;
        }
    }

    public void AddNotify(DataChangeNotify notify)
    {
        this.m_DataChangeNotify += notify;
    }

    public void RemoveNotify(DataChangeNotify notify)
    {
        this.m_DataChangeNotify -= notify;
    }

    protected void OnDataChange()
    {
        // With no subscribers the event is null, so the call is skipped.
        if (m_DataChangeNotify != null)
        {
            m_DataChangeNotify();
        }
    }
}

/*
 * Routes every request through OnResponse and keeps each caller's callback under the message id
 * that JR_NetworkManager returns. On each response, game-level post-processing runs first: server
 * time sync, queued module data updates and completed tasks. Then the stored callback is called
 * once and dropped.
 */
using System;
using System.Collections.Generic;
using TaltaNex.Beans;
using TaltaNex.Network;
using UnityEngine;

public class NetWorkManager
{
    private Dictionary<long, JR_NetworkManager.ResponseDelegate> m_messageList = new Dictionary<long, JR_NetworkManager.ResponseDelegate>();
    private static NetWorkManager m_instance;

    public static NetWorkManager getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new NetWorkManager();
        }
        return m_instance;
    }

    public long sendRequest(int serverTag, JR_BaseRequestHead request, JR_NetworkManager.ResponseDelegate responseCallback)
    {
        long msg = JR_NetworkManager.getInstance().sendRequest(serverTag, request, OnResponse);
        // A reused id replaces the older callback rather than making Add throw on a duplicate key.
        if (m_messageList.ContainsKey(msg))
        {
            m_messageList.Remove(msg);
        }
        m_messageList.Add(msg, responseCallback);
        return msg;
    }
    
    /// <summary>
    /// Checks strict ancestors only, so a type equal to BaseType gives false.
    /// </summary>
    private static bool IsInherit(Type type, Type BaseType)
    {
        if (type.BaseType == null) return false;
        if (type.BaseType == BaseType) return true;

        return IsInherit(type.BaseType, BaseType);
    }
    
    public static void onBeforeDealNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (IsInherit(msg.message.GetType(),typeof(ResponseGameHead)))
        {
            ResponseGameHead basemsg = (ResponseGameHead)msg.message;
            SynchroTimer.getInstance().setCurrectServerTime(basemsg.currectTime);
            if (basemsg.updateModuleInfo.Length > 0)
            {
                // Module ids are comma separated: "3,7" queues update events for modules 3 and 7
                // under the response code. A non-numeric entry makes int.Parse throw.
                string[] strArr = basemsg.updateModuleInfo.Split(',');
                foreach (string t in strArr)
                {
                    int moduleType = int.Parse(t);
                    AutoDataUpdateHelper.getInstance().addAutoUpdateEvent(msg.head.code, moduleType);
                }
            }
            if (basemsg.taskId.Length > 0)
            {
				UserTaskData.GetInstance().TaskCompleted(msg.head.code, basemsg.taskId);
			}
        }
    }

    void OnResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        onBeforeDealNetworkResponse(errorType, msg);

        // The entry is removed before the callback is invoked, so the callback runs at most once
        // per id.
        JR_NetworkManager.ResponseDelegate callback = m_messageList[msg.head.firstTransaction];
        m_messageList.Remove(msg.head.firstTransaction);
        callback(errorType, msg);
    }
}

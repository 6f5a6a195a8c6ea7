/*
 * Lazily created singleton that holds the starter plants received from the server for the chooser
 * screen. destroy drops the instance, so the next getInstance builds a new one whose list stays
 * null until setChoosePlantInfoList is called.
 */
using System.Collections.Generic;
using UnityEngine;


public class ServerChoosePlantInfo
{
    static ServerChoosePlantInfo m_instance;
    List<ChoosePlantInfo> m_choosePlantInfoList;

    public static ServerChoosePlantInfo getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ServerChoosePlantInfo();
        }

        return m_instance;
    }

    public static void destroy()
    {
        if (m_instance == null)
        {
            return;
        }
        Debug.Log("ServerChoosePlantInfo destroy");
        m_instance = null;
    }

    public void setChoosePlantInfoList(List<ChoosePlantInfo> choosePlantList)
    {
        m_choosePlantInfoList = choosePlantList;
    }

    public List<ChoosePlantInfo> getChoosePlantInfoList()
    {
        return m_choosePlantInfoList;
    }

}

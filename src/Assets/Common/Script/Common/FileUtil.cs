/*
 * Lazily created singleton with a file-existence check and a write that creates missing parent
 * directories before overwriting the file with the given bytes, logging failures instead of
 * throwing.
 */
using System;
using UnityEngine;
using System.IO;

public class FileUtil
{
    private static FileUtil m_instance;

    public static FileUtil GetInstance()
    {
        if(m_instance == null) m_instance = new FileUtil();
        return m_instance;
    }

    public bool IsFileExist(string path)
    {
        FileInfo file = new FileInfo(path);
        if(file.Exists) return true;
        return false;
    }

    /// <summary>
    /// FileMode.Create truncates an existing file. On any exception the error is only logged, so
    /// callers get no signal that the write failed.
    /// </summary>
    public void CreateFile(string path, byte[] content)
    {
        try
        {
            FileInfo file = new FileInfo(path);
            if (!Directory.Exists(file.DirectoryName))
            {
                Directory.CreateDirectory(file.DirectoryName);
            }
            FileStream stream = new FileStream(file.FullName, FileMode.Create);
            stream.Write(content, 0, content.Length);
            stream.Flush();
            stream.Close();
        }catch(Exception e)
        {
            Debug.LogError("CreateFile error=" + e.Message);
        }
    }
}

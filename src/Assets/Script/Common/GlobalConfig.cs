// 全局配置：本地资源目录（数据库、下载的图片等都放在这里）
public class GlobalConfig
{
    /// <summary>
    /// Created by the first GetInstance call and then reused for the rest of the process.
    /// </summary>
    private static GlobalConfig m_instance;

    /// <summary>
    /// Holds string.Empty until SetTCardResPath is called; after that it ends with '/', so "a/b" is
    /// stored as "a/b/".
    /// </summary>
    private string m_tCardResPath = string.Empty;

    public static GlobalConfig GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new GlobalConfig();
        }
        return m_instance;
    }

    // 调用处直接在后面拼文件名，所以保证以/结尾
    public void SetTCardResPath(string path)
    {
        if (!path.EndsWith("/"))
        {
            path += "/";
        }
        m_tCardResPath = path;
    }

    public string GetTCardResPath()
    {
        return m_tCardResPath;
    }
}

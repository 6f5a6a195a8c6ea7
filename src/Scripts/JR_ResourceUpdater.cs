/*
 * Checks a remote server for newer resource files, downloads the ones the local database lacks or
 * holds at an older version, and stores them through JR_ResourceManager. startCheckUpdate sends a
 * request, and its response handler builds the download list and starts a background thread. That
 * thread works through the list up to three times, checking MD5 sums where the server supplied
 * them, and then sets a finish flag. FixedUpdate on the Unity main thread polls that flag. It
 * records the new version only when nothing is left to download, and reports the outcome through
 * the callback.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using UnityEngine;
using System.Security.Cryptography;
using TaltaNex.Util;
using TaltaNex.Network;
using TaltaNex.Network.Messages;
using TaltaNex.Beans;
using TaltaNex.NativeCode;

namespace TaltaNex.Resource
{
	public class JR_ResourceUpdater:MonoBehaviour
	{
		public enum UpdateEvent
		{
			UPDATE_SUCCESS = 0,
			UPDATE_FAIL = 1,
		}
		
		public delegate void UpdateCallback(UpdateEvent eventcode);
		
		private const int RESOURCE_SERVER = 100;
		
		/// <summary>
		/// Lives as a component on its own GameObject, so FixedUpdate runs every physics step.
		/// </summary>
		static JR_ResourceUpdater m_Instance = null;
		
		private UpdateCallback m_ResultDelegate;
		
		class JR_DownloadFileInfo
		{
			public string fileName;
			/// <summary>
			/// Built from the server's root URL, the location's common path and the file name,
			/// concatenated in that order.
			/// </summary>
			public string url;
			public int	ver;
		}
		
		private Thread				m_DownloadThread;
		/// <summary>
		/// A 32 KB read buffer reused for every download; only downloadAndSave, on the download
		/// thread, uses it.
		/// </summary>
		private byte[]				m_DownloadBuffer = new byte[32*1024];
		/// <summary>
		/// Written by the download thread, then read and reset by FixedUpdate, which delivers the
		/// outcome on the main thread.
		/// </summary>
		private bool				m_DownloadFinish = false;
		private int					m_TotalDownloadFile;
		private int					m_SuccessDownloadFile;
		private int 				m_NewVer;
		private float 				m_downloadingResDownloadPercent;
        private List<JR_DownloadFileInfo>		m_DownloadList;
        /// <summary>
        /// Holds the expected MD5 for each download URL and is replaced by every server response.
        /// </summary>
        private List<JR_ResMd5Info> m_ResMd5InfoList = new List<JR_ResMd5Info>();
		
		public JR_ResourceUpdater()
		{
			
		}
		
		public static JR_ResourceUpdater getInstance()
		{
			if(m_Instance == null){
				GameObject go = new GameObject();
                go.name="JR_ResourceUpdater";
				m_Instance = go.AddComponent<JR_ResourceUpdater>();
			}
			return m_Instance;
		}

        public static void destroy(){
			
			// Requires an earlier getInstance() call, since m_Instance is dereferenced without a
			// check.
			GameObject.Destroy(m_Instance.gameObject);
			m_Instance = null;
		}
		
		public void startCheckUpdate(UpdateCallback resultDelegate)
		{
			// Resets the counters and the list so a repeated check starts from zero progress.
			m_DownloadFinish = false;
			m_TotalDownloadFile = 0;
			m_SuccessDownloadFile = 0;
			m_downloadingResDownloadPercent = 0f;
			m_ResultDelegate = resultDelegate;
			m_DownloadList = new List<JR_DownloadFileInfo>();
			
			try{
                if(JR_NativeHelper.getInstance().isDevBuild()){
                    JR_NetworkManager.getInstance().addServer(RESOURCE_SERVER, "resource-dev.example", 6667, true, JR_NetContants.ConnectionType.HTTP, null);
                }else{
                    JR_NetworkManager.getInstance().addServer(RESOURCE_SERVER, "download.example", 6020, true, JR_NetContants.ConnectionType.HTTP, null);
                }
				JR_NetworkManager.getInstance().connectServer(RESOURCE_SERVER);
				
				JR_GetUpdatePlantResReq req = new JR_GetUpdatePlantResReq();
                req.terminalInfo = JR_NativeHelper.getInstance().getTerminalInfo();
				req.identify = JR_NativeHelper.getInstance().getPackageName();
				// Sends the locally stored resource version; missFile is always sent empty.
				req.resVer = JR_ResourceManager.getInstance().getResourceVer();
				req.missFile = new List<JR_FileVerInfoExt>();
				
				// The reply arrives in response_GetUpdatePlantResResp. An exception thrown while
				// setting up or sending reports UPDATE_FAIL at once.
				NetWorkManager.getInstance().sendRequest(RESOURCE_SERVER, 
					req,
					response_GetUpdatePlantResResp);
				
			}catch(Exception e){
				JRLogger.getInstance().printError(e);
				if(m_ResultDelegate != null){
					m_ResultDelegate(UpdateEvent.UPDATE_FAIL);
				}
			}
		}
		
		public float getProgress()
		{
			if(m_TotalDownloadFile == 0){
				return 0;
			}
			
			// Adds the completed files to the fraction of the current file and divides by the
			// total. With 5 files, 2 done and the third half read, this gives (2 + 0.5) / 5 = 0.5.
			return (m_SuccessDownloadFile + m_downloadingResDownloadPercent) / m_TotalDownloadFile;
		}
		
		private bool IsNeedToUpdate(string resName,int resVer)
		{
			JR_ResMapping fileMapping = JR_ResourceManager.getInstance().getResourceInfo(resName);
			if(fileMapping == null){
				return true;
			}
			
			// A missing mapping or an older stored version needs a download. Stored version 3
			// against server version 4 returns true; 4 against 4 returns false.
			if(fileMapping.res_ver >= resVer){
				return false;
			}
			
			return true; 
		}
		
		private int GetTotalDownloadFile(List<JR_ResLocationInfoExt> resLocationInfo)
		{
			int fileTotle = 0;
			for(int i =0;i<resLocationInfo.Count;i++){
				fileTotle += resLocationInfo[i].fileVerInfoExt.Count;
			}
			return fileTotle;
		}
		
		private void response_GetUpdatePlantResResp(JR_NetContants.MessageError errorType,
			JR_Message recvData)
		{
			if(errorType == JR_NetContants.MessageError.SUCCESS){
				
				JR_GetUpdatePlantResResp resp = (JR_GetUpdatePlantResResp)recvData.message;
                m_ResMd5InfoList = resp.resMd5InfoList;

				if(resp.errorCode == 0){
					
					// The total counts every listed file, and files already up to date are counted
					// as successes at once. So progress starts above zero when only some files
					// need downloading.
					m_TotalDownloadFile = GetTotalDownloadFile(resp.resLocationInfo);
					m_NewVer = resp.resVer;
					
					for(int i=0;i<resp.resLocationInfo.Count;i++){
						for(int j=0;j<resp.resLocationInfo[i].fileVerInfoExt.Count;j++){
							if(IsNeedToUpdate(resp.resLocationInfo[i].fileVerInfoExt[j].name,resp.resLocationInfo[i].fileVerInfoExt[j].ver)){
								JR_DownloadFileInfo downFile = new JR_DownloadFileInfo();
								downFile.fileName = resp.resLocationInfo[i].fileVerInfoExt[j].name;
								downFile.ver = resp.resLocationInfo[i].fileVerInfoExt[j].ver;
								downFile.url = resp.rootUrl + resp.resLocationInfo[i].commonPath +
									resp.resLocationInfo[i].fileVerInfoExt[j].name;
								m_DownloadList.Add(downFile);
							}else{
								m_SuccessDownloadFile++;
							}
						}
					}
					
					if(m_DownloadList.Count > 0){
						
						JRLogger.getInstance().printLog(m_DownloadList.Count + " files need update");
						
						m_DownloadThread = new Thread(new ThreadStart(threadDownloadFiles));
				        m_DownloadThread.Start();
						
					}else{
						
						JRLogger.getInstance().printLog("nothing update");
						// With nothing to download, success is reported here directly and the
						// stored resource version is left unchanged.
						m_ResultDelegate(UpdateEvent.UPDATE_SUCCESS);
					}
					
				}else{
					if(m_ResultDelegate != null){
						JRLogger.getInstance().printLog(
							"GetUpdatePlantResResp code fail:" + resp.errorCode + "," +
							resp.errorMessage);
						
						m_ResultDelegate(UpdateEvent.UPDATE_FAIL);
					}
				}
				
			}else{
				if(m_ResultDelegate != null){
					JRLogger.getInstance().printLog("send GetUpdatePlantResReq fail:" + errorType);
					m_ResultDelegate(UpdateEvent.UPDATE_FAIL);
				}
			}
		}
		
		private void threadDownloadFiles()
		{
			JRLogger.getInstance().printLog("begin download thread");
			
			// Makes up to three passes over the list. Successful files are removed, so each later
			// pass retries only the files that failed.
			for(int n=0;n<3;n++){
				for(int i=0;i<m_DownloadList.Count;i++){
					if(downloadAndSave(m_DownloadList[i])){
						m_SuccessDownloadFile++;
						m_downloadingResDownloadPercent = 0;
						m_DownloadList.RemoveAt(i);
						// Steps back after RemoveAt so the element shifted into slot i is not
						// skipped.
						i--;
						JRLogger.getInstance().printLog(string.Format("{0:F}",getProgress()*100) + "%");
					}
				}
			}
			
			// Anything still in m_DownloadList at this point failed all three attempts;
			// FixedUpdate picks this up.
			m_DownloadFinish = true;
			
			JRLogger.getInstance().printLog("quit download thread");
		}

        /// <summary>
        /// A linear search by exact URL. It returns string.Empty when the server gave no checksum
        /// for the URL, which makes downloadAndSave store the file unchecked.
        /// </summary>
        private string GetFileMd5(string url)
        {
            string md5 = string.Empty;
            for(int i= 0;i<m_ResMd5InfoList.Count;i++)
            {
                if(m_ResMd5InfoList[i].resUrl == url)
                {
                    return m_ResMd5InfoList[i].md5;
                }
            }

            return md5;

        }
		
		//MD5哈希函数
		public static string GetMd5Hash(byte[] bytes)
		{
			string hash_str = string.Empty;
			string resultStr = string.Empty;
			byte[] hash = null;
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			try
			{
				hash = md5.ComputeHash(bytes);
				// BitConverter yields uppercase hex pairs joined by dashes, such as 0A-1B, and
				// removing the dashes leaves 32 hex characters. If hashing throws, the error is
				// logged and an empty string is returned.
				resultStr = BitConverter.ToString(hash);
				resultStr = resultStr.Replace("-", string.Empty);
				hash_str = resultStr;
				hash = null;
			}
			catch(Exception e)
			{
				Debug.Log(e.Message);
			}
		    return hash_str;
		}
		
		private bool downloadAndSave(JR_DownloadFileInfo file)
		{
			bool ret = false;
			
			JRLogger.getInstance().printLog("file.url =" + file.url);
			try{
				byte[] buff = null;
				m_downloadingResDownloadPercent = 0;
				
				Array.Clear(m_DownloadBuffer,0,m_DownloadBuffer.Length);
				
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(file.url);
			    // Allows 30 seconds to obtain the response and 15 seconds for each read on the
			    // stream.
			    req.Timeout = 30000;
				req.ReadWriteTimeout = 15000;
				
				//read result
				using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
				{
					if (response.StatusCode == HttpStatusCode.OK || 
						response.StatusCode == HttpStatusCode.PartialContent)
					{
						long totalSize = response.ContentLength;
						
						using (MemoryStream ms = new MemoryStream())
		       			{
							using (Stream s = response.GetResponseStream())
							{
								int size = 0;
								long readlen = 0;
								while((size = s.Read(m_DownloadBuffer, 0, m_DownloadBuffer.Length)) > 0)
								{
									ms.Write(m_DownloadBuffer, 0, size);
									readlen += size;
									// The fraction of the current file read so far, which
									// getProgress reads while this loop runs.
									m_downloadingResDownloadPercent = (float)readlen / (float)totalSize;
								}
								buff = ms.ToArray();
							}
						}	
					}
					else
					{
						throw new Exception("http " + response.StatusCode);
					}
				}
				
				// An empty body counts as a failure, so the file stays in the list for the next
				// pass.
				if(buff == null || buff.Length == 0){
					throw new Exception("read download stream fail");
				}

                string md5 = GetFileMd5(file.url);
                if(md5 == string.Empty || md5 == null )
                {
                    if(!JR_ResourceManager.getInstance().addResource(file.fileName, file.ver, buff))
                    {
                        throw new Exception("save file fail");
                    }
                }
                else
                {
                    string downloadMd5Str = GetMd5Hash(buff);
                    // Compared in lowercase because GetMd5Hash returns uppercase hex. A mismatch
                    // throws, and the file is not stored.
                    if(downloadMd5Str.ToLower() == md5.ToLower())
                    {
                        if(!JR_ResourceManager.getInstance().addResource(file.fileName,file.ver,buff))
                        {
							throw new Exception("save file fail 2");
						}
						
                    }
					else
					{
						throw new Exception("md5 error: " + downloadMd5Str + ",need url=" + md5);
					}
                }

				JRLogger.getInstance().printLog("download " + file.fileName + " success");
				ret = true;
				
			}catch (Exception e) {
				// Any exception is logged and turned into false, which leaves the retry to
				// threadDownloadFiles.
				JRLogger.getInstance().printError("download " + file.url + " fail:", e);				
			}
			
			return ret;
		}
		
		private void FixedUpdate()
		{
			if(m_DownloadFinish){
				// The flag is cleared first so each finished thread reports its result only once.
				m_DownloadFinish = false;
				if(m_DownloadList.Count > 0){
					JRLogger.getInstance().printLog("update fail," + m_DownloadList.Count + " not download");
					if(m_ResultDelegate != null){
						m_ResultDelegate(UpdateEvent.UPDATE_FAIL);
					}
					
				}else{
					JRLogger.getInstance().printLog("update complete");
					
					if(m_ResultDelegate != null){
						
						// The server's new version is written only after every file has succeeded
						// and only when a callback is set; the stage is reset to 0.
						JR_ResourceManager.getInstance().changeResourceVer(m_NewVer,0);
						m_ResultDelegate(UpdateEvent.UPDATE_SUCCESS);
					}
				}
			}
		}
	}
}

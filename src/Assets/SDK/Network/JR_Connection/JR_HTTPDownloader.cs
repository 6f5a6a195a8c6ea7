/*
 * Downloads an HTTP resource on a background thread, either into memory or to a file on disk, and
 * reports the outcome through a callback. A public start method stores the URL and options in
 * fields, then launches a worker that streams the response in 10 KB chunks. While it runs, the
 * worker updates a progress fraction that callers can poll. The file path first asks the server
 * for the resource size and compares it with any partial file already on disk, so it can skip,
 * restart or resume the transfer. Callbacks are invoked on the worker thread, not on the caller's
 * thread.
 */
using UnityEngine;

using System;
using System.IO;
using System.Net;
using System.Threading;
using TaltaNex.Util;

namespace TaltaNex.Network
{
	public class JR_HTTPDownloader
	{
		public enum DownloadEvent
		{
			DOWNLOAD_COMPLETE = 0,
			DOWNLOAD_FAIL
		}
		public delegate void DownloadFileDelegate (DownloadEvent eventcode);
		/// <summary>
		/// Each start call adds its callback with +=, and nothing in this class removes one, so on
		/// a reused instance every earlier callback is invoked as well.
		/// </summary>
		private DownloadFileDelegate 	m_DownloadFileDelegate;
		private Thread 					m_ConnectionThread;
		
		private string 					m_Url;
		private string 					m_SavePath;
		private bool 					m_Overwrite;
		
		/// <summary>
		/// Fraction of bytes received over the response's Content-Length, written by the worker and
		/// read by getDownloadProgress. For a 51 200 byte body it rises in steps of 10 240 / 51 200
		/// = 0.2.
		/// </summary>
		private float 					m_DownloadProgress;
		/// <summary>
		/// Result of downloadBytes. It is reset to null at start and assigned only after the whole
		/// body has been read, so it stays null if the read does not finish.
		/// </summary>
		private byte[] 					m_buffer;
		/// <summary>
		/// Stores the arguments in the shared fields that the worker reads, then starts a new
		/// thread and returns at once; the result arrives through callback. With overwrite false,
		/// an existing file at saveFilePath is treated as a partial download to resume.
		/// </summary>
		public void downloadFile (string url, string saveFilePath, bool overwrite, DownloadFileDelegate callback)
		{
			JRLogger.getInstance ().printLog ("download " + url + " save to:" + saveFilePath + " overwrite:" + overwrite);
			m_Url = url;
			m_SavePath = saveFilePath;
			m_Overwrite = overwrite;
			m_DownloadProgress = 0.0f;
			m_DownloadFileDelegate += callback;			
			
			m_ConnectionThread = new Thread (new ThreadStart (threadDownloadFile));
			m_ConnectionThread.Start ();
			
		}
		/// <summary>
		/// Same pattern as downloadFile, but the worker keeps the body in memory. After a
		/// DOWNLOAD_COMPLETE callback the bytes are read with getFileByte.
		/// </summary>
		public void downloadBytes (string url, DownloadFileDelegate callback)
		{
			JRLogger.getInstance ().printLog ("download " + url);
			m_Url = url;
			m_DownloadProgress = 0.0f;
			m_buffer = null;
			m_DownloadFileDelegate += callback;
			
			m_ConnectionThread = new Thread (new ThreadStart (threadDownloadByte));
			m_ConnectionThread.Start ();
			
		}
		public float getDownloadProgress ()
		{
			return m_DownloadProgress;
		}
		public byte[] getFileByte ()
		{
			return m_buffer;
		}
		
		private void threadDownloadByte ()
		{
			HttpWebRequest httpConnction = null;
			
			byte[] buff = new byte[1024 * 10];
			
			try {
				System.Array.Clear (buff, 0, buff.Length);
				httpConnction = (HttpWebRequest)WebRequest.Create (m_Url);
				httpConnction.Timeout = JR_NetContants.JR_CONNECT_TIMEOUT;
				httpConnction.ReadWriteTimeout = JR_NetContants.JR_HTTP_SENDRECV_TIMEOUT;
				
				using (HttpWebResponse httpResponse = (HttpWebResponse)httpConnction.GetResponse()) {
					if ((httpResponse.StatusCode == HttpStatusCode.OK) ||
					    (httpResponse.StatusCode == HttpStatusCode.PartialContent)) {
						long totolSize = httpResponse.ContentLength;					
						using (MemoryStream memStream = new MemoryStream()) {
							using (Stream responseStream = httpResponse.GetResponseStream()) {
								
								int realRecv = 0;
								long recvBytes = 0;
								
								// Read returns 0 at end of stream, which ends the loop. Each chunk
								// is appended to the memory stream, so the full body is assembled
								// before ToArray copies it out.
								while ((realRecv = responseStream.Read (buff, 0, buff.Length)) > 0) {										
									memStream.Write (buff, 0, realRecv);
									recvBytes += realRecv;
									m_DownloadProgress = (float)recvBytes / totolSize;
								}
								
								m_buffer = memStream.ToArray ();
							}
						}
					}
				}
				
				// Reached only if nothing above threw. Any exception, including a timeout from the
				// limits set on the request, goes to the catch and is reported as DOWNLOAD_FAIL.
				if (m_DownloadFileDelegate != null) {
					m_DownloadFileDelegate (DownloadEvent.DOWNLOAD_COMPLETE);
				}
				
			} catch (Exception e) {
				JRLogger.getInstance ().printLog ("download fail:" + e.Message);
				if (m_DownloadFileDelegate != null) {
					m_DownloadFileDelegate (DownloadEvent.DOWNLOAD_FAIL);
				}
			} finally {
				if (httpConnction != null) {
					httpConnction = null;
				}
			}
		}
		
		private void threadDownloadFile ()
		{
			HttpWebRequest httpConnction = null;
			
			byte[] buff = new byte[1024 * 10];
			
			
			try {
				System.Array.Clear (buff, 0, buff.Length);
				httpConnction = (HttpWebRequest)WebRequest.Create (m_Url);
				httpConnction.Timeout = JR_NetContants.JR_CONNECT_TIMEOUT;
				httpConnction.ReadWriteTimeout = JR_NetContants.JR_HTTP_SENDRECV_TIMEOUT;
				
				// With overwrite false, the size of a file already at the save path becomes the
				// resume offset; 0 means start from the beginning.
				long existFileSize = 0;
				if (!m_Overwrite) {
					existFileSize = getFileSize (m_SavePath);
				} 
				
				// This first request is only used to learn the full size and compare it with the
				// local file.
				using (HttpWebResponse httpResponse = (HttpWebResponse)httpConnction.GetResponse()) {
					if ((httpResponse.StatusCode == HttpStatusCode.OK) ||
					    (httpResponse.StatusCode == HttpStatusCode.PartialContent)) {
						long totolSize = httpResponse.ContentLength;
						// Example with a 100 000 byte resource: a 40 000 byte local file is kept
						// and resumed. A 120 000 byte file is deleted and the download restarts. A
						// file of exactly 100 000 bytes counts as done, and the method returns
						// without a second request.
						if (existFileSize > 0) {
							
							if (existFileSize < totolSize) {
								// resume from existFileSize on the next request
							} else if (existFileSize > totolSize) {
								File.Delete (m_SavePath);
								existFileSize = 0;
							} else {									
								if (m_DownloadFileDelegate != null) {
									m_DownloadFileDelegate (DownloadEvent.DOWNLOAD_COMPLETE);
								}
								return;
							}								
						}
					}
				}
				
				// A fresh request object is built because an HttpWebRequest can only be sent once.
				// When resuming, AddRange asks for the bytes from the offset to the end.
				httpConnction = (HttpWebRequest)WebRequest.Create (m_Url);
				httpConnction.Timeout = JR_NetContants.JR_CONNECT_TIMEOUT;
				httpConnction.ReadWriteTimeout = JR_NetContants.JR_HTTP_SENDRECV_TIMEOUT;
				if (existFileSize > 0) {
					httpConnction.AddRange ((int)existFileSize);
				}
				
				using (HttpWebResponse httpResponse = (HttpWebResponse)httpConnction.GetResponse()) {
					if ((httpResponse.StatusCode == HttpStatusCode.OK) ||
					    (httpResponse.StatusCode == HttpStatusCode.PartialContent)) {
						long totolSize = httpResponse.ContentLength;
						
						using (Stream responseStream = httpResponse.GetResponseStream()) {
							// OpenOrCreate keeps existing bytes, and SetLength cuts anything past
							// the offset so the file holds exactly the prefix being resumed. Seek
							// then moves from position 0 to that offset, so writing continues
							// after it.
							using (FileStream fileStream = System.IO.File.Open (m_SavePath, FileMode.OpenOrCreate)) {
								fileStream.SetLength (existFileSize);
								fileStream.Seek (existFileSize, SeekOrigin.Current);
								
								long recvBytes = existFileSize;
								
								int realRecv = 0;
								while ((realRecv = responseStream.Read (buff, 0, buff.Length)) > 0) {										
									fileStream.Write (buff, 0, realRecv);
									// Flushing after each chunk keeps the bytes on disk in step
									// with recvBytes. An interrupted transfer therefore leaves a
									// file whose size is the next resume offset.
									fileStream.Flush ();
									
									recvBytes += realRecv;
									m_DownloadProgress = (float)recvBytes / totolSize;
								}
							}
						}
					}
				}
				if (m_DownloadFileDelegate != null) {
					m_DownloadFileDelegate (DownloadEvent.DOWNLOAD_COMPLETE);
				}
			} catch (Exception e) {
				JRLogger.getInstance ().printLog ("Download fail:" + e.Message);
				if (m_DownloadFileDelegate != null) {
					m_DownloadFileDelegate (DownloadEvent.DOWNLOAD_FAIL);
				}
			} finally {
				if (httpConnction != null) {
					httpConnction = null;
				}
			}
		}
		
		/// <summary>
		/// Returns 0 when no file exists, which the caller reads as no partial download.
		/// </summary>
		private long getFileSize (string saveFilePath)
		{
			long existFileSize = 0;
			if (File.Exists (saveFilePath)) {
				FileInfo fileInfo = new FileInfo (saveFilePath);
				existFileSize = fileInfo.Length;
			}
			return existFileSize;
		}
	}
	
	
}

using System;
using System.Collections;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// One request (WWW): a GET, or a POST once SendData gave it a body.
	/// </summary>
	public class PRIDALINHttpClient
	{
		string url;
		byte[] postData;

		public PRIDALINHttpClient(string url)
		{
			this.url = url;
		}

		public void SendData(byte[] data)
		{
			postData = data;
		}

		/// <summary>
		/// Runs the request and calls back once it is done; success is false when it failed
		/// (www.error set). The caller disposes the WWW.
		/// </summary>
		public void GetResponse(Action<WWW, bool> callback)
		{
			WWW www = postData == null ? new WWW(url) : new WWW(url, postData);
			PRIDALINHandling.Root.StartCoroutine(Wait(www, callback));
		}

		IEnumerator Wait(WWW www, Action<WWW, bool> callback)
		{
			yield return www;
			callback(www, string.IsNullOrEmpty(www.error));
		}
	}
}

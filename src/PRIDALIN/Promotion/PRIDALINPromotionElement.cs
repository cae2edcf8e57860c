using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	/// <summary>
	/// One campaign entry of the promotion service. Each value is read from the key of the same
	/// name; a missing or non-string value reads as null. Downloaded images are cached on disk.
	/// </summary>
	public class PRIDALINPromotionElement
	{
		public string Url, DisplayType, AdsType, ImageLogoURL, StoreURL, GameName, ButtonText, BackgroundMessage;
		public string HeaderTextColor, ButtonTextColor, HeaderColor, ButtonColor, BackgroundColor, BackgroundTextColor;
		public Texture2D ImageLogo_Texture;

		public PRIDALINPromotionElement(Dictionary<string, object> element)
		{
			Url = Get(element, "Url");
			DisplayType = Get(element, "DisplayType");
			AdsType = Get(element, "AdsType");
			ImageLogoURL = Get(element, "ImageLogoURL");
			StoreURL = Get(element, "StoreURL");
			GameName = Get(element, "GameName");
			ButtonText = Get(element, "ButtonText");
			BackgroundMessage = Get(element, "BackgroundMessage");
			HeaderTextColor = Get(element, "HeaderTextColor");
			ButtonTextColor = Get(element, "ButtonTextColor");
			HeaderColor = Get(element, "HeaderColor");
			ButtonColor = Get(element, "ButtonColor");
			BackgroundColor = Get(element, "BackgroundColor");
			BackgroundTextColor = Get(element, "BackgroundTextColor");
		}

		static string Get(Dictionary<string, object> element, string key)
		{
			object value;
			element.TryGetValue(key, out value);
			return value as string;
		}

		#region Image cache
		/// <summary>
		/// The cache file of an image: the URL with every character but letters, digits and dots
		/// made '_', under Application.persistentDataPath.
		/// </summary>
		public static string GetFileName(string url)
		{
			char[] name = url.ToCharArray();
			for (int i = 0; i < name.Length; i++)
			{
				if (!Char.IsLetterOrDigit(name[i]) && name[i] != '.')
				{
					name[i] = '_';
				}
			}
			return Path.Combine(Application.persistentDataPath, new string(name));
		}

		public static bool Exist(string url)
		{
			return File.Exists(GetFileName(url));
		}

		public static void SaveImage(string url, Texture2D texture)
		{
			File.WriteAllBytes(GetFileName(url), texture.EncodeToPNG());
		}

		/// <summary>
		/// Gives done the image from the disk cache, else downloads (and caches) it, with the
		/// checks PRIDALINPromotion uses: a cached image 2 pixels wide or less, or a body of 10
		/// bytes or less, is not used. done is not called when no image is had.
		/// </summary>
		public static void LoadImage(string url, Action<Texture2D> done)
		{
			if (Exist(url))
			{
				Texture2D cached = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				cached.LoadImage(File.ReadAllBytes(GetFileName(url)));
				if (cached.width > 2)
				{
					done(cached);
					return;
				}
			}

			PRIDALINHttpClient client = new PRIDALINHttpClient(url);
			client.GetResponse(delegate (WWW www, bool success)
			{
				if (success && www.bytes.Length > 10)
				{
					Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
					www.LoadImageIntoTexture(texture);
					SaveImage(url, texture);
					done(texture);
				}
				www.Dispose();
			});
		}
		#endregion
	}
}

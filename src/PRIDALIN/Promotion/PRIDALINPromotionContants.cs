/*
 * Reads the bundle ID once from the "Bundle" text resource, caches it, and builds a store share
 * link from it.
 */
using UnityEngine;

namespace PRIDALIN.Promotion {
	public class PRIDALINPromotionContants {

		private static string _bundleID = null;
		public static string bundleID {
			get {
				if (_bundleID == null) {
					TextAsset _txt = Resources.Load<TextAsset>("Bundle");
					// If the resource is missing, a fixed fallback is returned without caching, so
					// every later read retries the load.
					if(_txt == null){
						return "lol";
					}
					_bundleID = _txt.text;
					Debug.Log(_bundleID);
					Resources.UnloadAsset(_txt);
				}

				return _bundleID;
			}
		}

		public static string SharingLink {
			get {
				return "market://details?id=" + bundleID;
			}
		}
	}
}

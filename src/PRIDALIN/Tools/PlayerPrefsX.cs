using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// PlayerPrefs that tell a missing key apart from a stored 0.
	/// </summary>
	public static class PlayerPrefsX
	{
		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		/// <summary>
		/// Returns false when the key is missing; value is then 0.
		/// </summary>
		public static bool GetInt(string key, out int value)
		{
			value = PlayerPrefs.GetInt(key);
			return PlayerPrefs.HasKey(key);
		}
	}
}

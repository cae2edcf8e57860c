using UnityEngine;

namespace PRIDALIN
{
	public static class ScreenX
	{
		/// <summary>
		/// Width over height, e.g. 720 x 1280 gives 0.5625.
		/// </summary>
		public static float aspectRatio
		{
			get { return (float)Screen.width / Screen.height; }
		}
	}
}

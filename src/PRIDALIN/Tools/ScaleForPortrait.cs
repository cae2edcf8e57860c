using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// Fits a landscape-sized object to a portrait screen: narrower than square, it shrinks by the
	/// aspect ratio, e.g. 0.5625 on 720 x 1280.
	/// </summary>
	public class ScaleForPortrait : MonoBehaviour
	{
		void Start()
		{
			if(ScreenX.aspectRatio < 1)
			{
				transform.localScale *= ScreenX.aspectRatio;
			}
		}
	}
}

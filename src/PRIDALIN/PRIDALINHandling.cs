using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// The one root object, kept across scene loads, that the PRIDALIN parts live under. It also
	/// runs their coroutines (PRIDALINHttpClient).
	/// </summary>
	public class PRIDALINHandling : MonoBehaviour
	{
		static PRIDALINHandling root;

		public static PRIDALINHandling Root
		{
			get
			{
				if (root == null)
				{
					root = new GameObject("PRIDALIN").AddComponent<PRIDALINHandling>();
					DontDestroyOnLoad(root.gameObject);
				}
				return root;
			}
		}

		public static void MakeChildOfPRIDALIN(Transform child)
		{
			child.parent = Root.transform;
		}
	}
}

using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// One shared T: the existing one, else a clone of the prefab Resources holds under T's name,
	/// else a new object carrying T.
	/// </summary>
	public class PRIDALINSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject prefab = Resources.Load<GameObject>(typeof(T).Name);
					if (prefab)
					{
						instance = ((GameObject)Instantiate(prefab)).GetComponent<T>();
					}
					else
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Drops the instance (its object is destroyed), so the next access makes a fresh one.
		/// </summary>
		public void Empty()
		{
			instance = null;
			Destroy(gameObject);
		}
	}
}

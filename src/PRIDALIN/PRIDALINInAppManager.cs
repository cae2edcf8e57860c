using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PRIDALIN
{
	/// <summary>
	/// PRIDALIN in application manager.
	/// This class manges the in app products and their purchase state.
	/// </summary>
/*	There are some functions you can use, thereby those function are commented how to use.
	1. use SaveInAppToPlayerPref to store the purchase state of a product.
	2. use IsBought(ID) for chekign consumable or non consumable product and manage respectively.
	3. use isConsumable(ID) to check whether a product is consumable.
	*/
	public class PRIDALINInAppManager : MonoBehaviour 
	{
		public List<PRIDALINInAppProduct> _PRIDALINProducts;
		public readonly string PATH = "IOSData";
		
		private int AdInAppIndex;
		static PRIDALINInAppManager _Instance;

		public static PRIDALINInAppManager Instance
		{
			get
			{
				// The object is not kept across scene loads. After a load, the next access makes a
				// new manager, which loads the product list again in Awake.
				if(_Instance == null)
				{
					GameObject instObj = new GameObject("PRIDALINInAppManager");
					_Instance = instObj.AddComponent<PRIDALINInAppManager>();
				}

				return _Instance;
			}
		}

		public delegate void ProductPurchased(string ID);
		/// <summary>
		/// Told the ID of each product the store reports paid (AISUIScript adds PurchaseSuccess while enabled).
		/// </summary>
		public static ProductPurchased productPurchased;

		void Awake()
		{
			LoadData(Resources.Load<TextAsset>(PATH).text, ref _PRIDALINProducts);
		}

		/// <summary>
		/// The ref parameter lets the caller's list variable be replaced by the deserialized list.
		/// AdInAppIndex comes from the same JSON object.
		/// </summary>
		void LoadData(string data , ref List<PRIDALINInAppProduct> list)
		{
			PRIDALINInAppData pridalin = JsonConvert.DeserializeObject<PRIDALINInAppData>(data);
			list = pridalin._PRIDALINProducts;
			AdInAppIndex = pridalin.AdInAppIndex;
		}
		
		/// <summary>
		/// Saves the in application to player preference.
		/// This function will saves the current status of a purchased item using PlayerPrefsX.
		/// </summary>
		/// <param name="ID">ID of the product.</param>
		/// <param name="isPurchased">If set to <c>true</c> it returns true while checking if product is purchase against the product ID</param>
		void SaveInAppToPlayerPref(string ID, bool isPurchased)
		{
			// 999 marks a purchase and 0 marks none. IsBought accepts only 999, so any other
			// stored value reads as not bought.
			PlayerPrefsX.SetInt(ID, isPurchased ? 999 : 0);
		}
		
		/// <summary>
		/// Determines whether this instance is bought the specified ID.
		/// This function will Determines whether productid is already purchased using playerprefsX instead of PlayerPrefs
		/// </summary>
		/// <returns><c>true</c> if this instance is bought the specified ID; otherwise, <c>false</c>.</returns>
		/// <param name="ID">ID of prodcut which is purchase. Purchased ID which is also IDENTIFY IDENTIFIER in the 
		/// Apple level.</param>
		public bool IsBought(string ID)
		{
			int bought;
			// A missing key counts the same as not purchased.
			if(PlayerPrefsX.GetInt(ID, out bought))
				return bought == 999 ? true : false;
			else
				return false;
		}
		
		
		/// <summary>
		/// Purchases the product with the given ID and quantity.
		/// </summary>
		public void PurchaseProduct(string ID, int quantity=1)
		{
			PRIDALINStore.Purchase(ID, delegate(bool paid) { StoreAnswered(ID, paid); });
		}
		
		/// <summary>
		/// Asks the store whether the product with the given ID was bought before.
		/// </summary>
		public void RestoreProduct(string ID)
		{
			PRIDALINStore.Restore(ID, delegate(bool paid) { StoreAnswered(ID, paid); });
		}
		
		/// <summary>
		/// Ends the processing HUD with the store's answer. A paid non-consumable is saved as bought.
		/// </summary>
		void StoreAnswered(string ID, bool paid)
		{
			if(paid)
			{
				if(!isConsumable(ID))
					SaveInAppToPlayerPref(ID, true);
				if(productPurchased != null)
					productPurchased(ID);
				AISHUD.Instance.HideProcessingWithSuccess("Success");
			}
			else
			{
				AISHUD.Instance.HideProcessingWithError("Failed");
			}
		}
		
		/// <summary>
		/// This function check if the product ID is a consumable item or non consumable permanent item.
		/// </summary>
		/// <returns><c>true</c>, if consumable was ised, <c>false</c> otherwise.</returns>
		/// <param name="ID">ID which is also IDENTIFY IDENTIFIER in the apple product level.</param>
		public bool isConsumable(string ID)
		{
			// The first product with a matching ID decides the result. An unknown ID returns
			// false, the same as a permanent item.
			for(int i = 0 ; i < _PRIDALINProducts.Count ; i++)
			{
				if(_PRIDALINProducts[i].ID == ID)
				{
					return _PRIDALINProducts[i].isConsumable;
				}
			}
			
			return false;
		}
	}
}

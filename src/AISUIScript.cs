/*
 * Drives a menu screen: it swaps the title texture to match the selected language, shows the more
 * button when promotion allows it, and handles the remove-ads purchase and restore. OnEnable
 * subscribes to language, purchase and more-button texture events, and OnDisable removes the same
 * handlers, so each enable is paired with one disable. Start loads scene 0 when no promotion
 * instance exists; otherwise it hands that instance the more-button renderer.
 */
using UnityEngine;
using System;
using PRIDALIN;
using PRIDALIN.Ads;
using PRIDALIN.Promotion;

[System.Serializable]
public class AISUIScript : MonoBehaviour {

	public GameObject PurchsedTextmesh;
	public GameObject PriceTextmesh;
	public GameObject RemoveAdsBtn;
	public Renderer moreBtnRenderr;
	public GameObject MoreBtn;
	public GameObject TitleGo;
	public Texture2D[] TitleArray;
	private string SysLang;
	public GameObject ShopButton;
	public TextMesh PurchaseText;

	private void Start () 
	{
		// Without the promotion singleton this screen cannot run, so scene 0 is loaded and the
		// return skips the calls below that would need it.
		if( ! PRIDALINPromotion.Instance)
		{
			Application.LoadLevel(0);
			return;
		}

		PRIDALINPromotion.Instance.SetMoreBtnRenderer(moreBtnRenderr);
		PRIDALINPromotion.Instance.ShowDisplayTypeOne();
	}

	private void OnEnable()
	{
		PRIDALINLocalizationController.Instance.languageChanged += TitleFun;
		PRIDALINInAppManager.productPurchased += PurchaseSuccess;
		TitleFun();
		
		// The button starts hidden and is shown either now, if CanShowMoreBtn allows it, or later
		// when the texture-loaded event fires.
		MoreBtn.SetActive(false);
		if(PRIDALINPromotion.Instance)
		{
			ShowMoreBtn();
			PRIDALINPromotion.Instance.onLoadedMoreButtonTextures += ShowMoreBtn;
		}
	}
	
	public void PurchaseSuccess(string id)
	{
		// Only the remove-ads product changes this screen, and any other id passes through.
		// Disabling the collider stops further taps, and the purchase text is dimmed to 30% alpha.
		if(id == "com.eltetix.kidshighwaycarracing.ads")
		{
			PRIDALINAdmanager.Instance.ShowAds(false);
			PRIDALINAdmanager.Instance.SetAdIsRemoved(); 
			RemoveAdsBtn.GetComponent<Collider>().enabled = false;
			PriceTextmesh.SetActive(false);
			PurchsedTextmesh.SetActive(true);
			PurchaseText.GetComponent<Renderer>().material.color = new Color(1f,1f,1f,0.3f);
		}
	}
	
	private void TitleFun()
	{
		// The language enum's name picks an index into TitleArray, so the array must hold at least
		// ten textures in this order. Any unlisted language falls back to index 3, the same
		// texture as English. Because sharedMaterial is set, every renderer that shares the
		// material shows the new title.
		SysLang = PRIDALINLocalizationController.GetSelectedLanguage.ToString();
		switch (SysLang)
		{
		case "Arabic":
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[0];
			break;
		case "Chinese":
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[1];
			break;
		case "Dutch":
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[2];
			
				
			break;
			case "English":

				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[3];
				
			break;
			case "French":
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[4];
				
				break;
			case "German":

				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[5];
				
				break;
			case "Japanese":

				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[6];
				
				break;
			case "Korean":

				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[7];
				
				break;
			case "Russian":
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[8];
				
				break;
			case "Spanish":

				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[9];
				
				break;
		default:
				TitleGo.GetComponent<Renderer>().sharedMaterial.mainTexture=TitleArray[3];
				break;

		}
	}
	
	private void ShowMoreBtn()
	{
		if(PRIDALINPromotion.Instance.CanShowMoreBtn())
		{
			MoreBtn.SetActive(true);
		}
	}
	
	public void LocalizationButtonPress()
	{
		PRIDALINMultiLanguageMenu.Instance.Show();
	}
	
	public void RemoveAdsPress()
	{
		AISHUD.Instance.ShowProcessingHud("Processing");
		PRIDALINInAppManager.Instance.PurchaseProduct("com.eltetix.kidshighwaycarracing.ads");
	}
	
	public void RestoreButtonPress()
	{
		AISHUD.Instance.ShowProcessingHud("Processing");
		PRIDALINInAppManager.Instance.RestoreProduct("com.eltetix.kidshighwaycarracing.ads");
	}   
	
	
	private void OnDisable()
	{
		if(PRIDALINPromotion.Instance)
		{
			PRIDALINPromotion.Instance.onLoadedMoreButtonTextures -= ShowMoreBtn;
		}
		
		PRIDALINLocalizationController.Instance.languageChanged -= TitleFun;
		PRIDALINInAppManager.productPurchased -= PurchaseSuccess;
	}
}

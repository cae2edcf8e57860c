using UnityEngine;

namespace PRIDALIN
{
	/// <summary>
	/// PRIDALIN a HUD which wll looks like.
	/// </summary>
	/*
	 * This PRIDALIN HUD is a symbol of processing. it inlcudes a proceesing img and process complete status img.
	 * for example: Purchasing any in app.
	 * you can show a processing symbol, basically it is "loading" img and  when process complete you can show
	 * "sucess" and "fail" img. The images are loaded from Resources when the HUD is created.
	 * */  
	public class AISHUD : MonoBehaviour
	{
		public const string BGShader        = "PRIDALIN/HUD/BG";
		public const string StatusShader    = "Unlit/Transparent";  //Need to find this shader even if set as is in the material it cant be included in build unless in an actual code.
		public const string processingShader= "PRIDALIN/HUD/Processing";

		
		public TextMesh MessageOfHud;          /** <Text mesh of the HUD*/
		public GameObject ProcessingSymbol;     /** <GameObject of the HUD which renders the processing image.*/
		public GameObject StatusSymbol;        /** <GameObject of the HUD which renders the process complete status image like success or failure.*/
		public GameObject BG;                   /** <GameObject of the HUD which holds the BG material of the HUD.*/
		
		
		/// <summary>
		/// Order is fixed: 0 is the processing image, 1 is success and 2 is failure. The show and
		/// hide methods index by this order.
		/// </summary>
		[HideInInspector]
		public Texture2D[] TextureOfHUD;        /** <texture array on which loads the processing and success/failure image in the same order*/
		
		public Transform trans;                 /** <Transform component of the GameObject*/
		
		[HideInInspector]
		public Material BGMaterial;				/** <BGMaterial which we hold in this class*/

		[HideInInspector]
		public Material StatusMaterial;			/** <StatusMaterial which we hold in this class*/
		
		[HideInInspector]
		public Material ProcessingMat; 			/** <ProcessingMaterial which we hold in this class*/
		
		static AISHUD instance;
		
		/// <summary>
		/// Gets the transform.
		/// </summary>
		/// <value>The transform.</value>
		/// <retValue>This function will return the cached Transform of the HUD.</retValue>
		public new Transform transform {get {if(trans == null){trans = base.transform;}return trans;	}}
		
		/// <summary>
		/// Gets the instance.
		/// This will instantiate a AISHUD Prefab when needed, make it the instance, move it out of view and then call LoadResources on it. 
		/// </summary>
		/// <value>The instance.</value>
		/// <retValue>This function will return On Demand Generated AISHUD prefab's component which can be called 
		/// to run any functions inside it only when it is truly needed. If not then no instances of PRIDALIN HUD is 
		/// generated</retValue>
		public static AISHUD Instance
		{
			get
			{
				if (instance == null)
				{
					// A HUD already in the scene is reused before a new prefab is made, so
					// normally only one exists.
					instance = FindObjectOfType( typeof(AISHUD) ) as AISHUD;
					if (instance == null)
					{
						// Resources.Load gives null when "PRIDALIN_HUD" is missing, and Instantiate
						// then throws.
						GameObject hudObject = (GameObject)Instantiate(Resources.Load("PRIDALIN_HUD") as GameObject);
						PRIDALINHandling.MakeChildOfPRIDALIN(hudObject.transform);
						hudObject.AddComponent<ScaleForPortrait>();
						
						instance = hudObject.GetComponent<AISHUD>();
						// Only a freshly created HUD is moved off and given resources. One found
						// in the scene keeps its own position and materials.
						instance.SetMeFar();
						instance.LoadResources(instance);
						
						// Keeps the HUD, and so the cached instance, alive across scene loads.
						DontDestroyOnLoad(hudObject);
					}
				}
				return instance;
			}
		}
		
		/// <summary>
		/// Destroys this HUD if an instance already exists.
		/// </summary>
		void Awake()
		{
			// The new prefab's Awake runs inside Instantiate while instance is still null, so it
			// survives. Only later duplicates are destroyed.
			if(instance)
			{
				Destroy(gameObject);
				return;
			}
		}
		
		/// <summary>
		/// Loads the resources.
		/// when a AISHUD prefab is instantiate, this function will called to load default images for middle and background
		/// </summary>
		public void LoadResources(AISHUD s)
		{
			// A missing material makes the shader assignment below throw a NullReferenceException.
			s.BGMaterial = Resources.Load<Material>("Materials/HUD_BG");
			s.StatusMaterial = Resources.Load<Material>("Materials/HUD_STATUS");
			s.StatusMaterial.shader = Shader.Find(StatusShader);
			s.ProcessingMat = Resources.Load<Material>("Materials/HUD_PROCESSING");
			s.ProcessingMat.shader = Shader.Find(processingShader);
			
			s.TextureOfHUD = new Texture2D[3];
			s.TextureOfHUD[0] = Resources.Load<Texture2D>("Texture/HUD_IMG");
			s.TextureOfHUD[1] = Resources.Load<Texture2D>("Texture/SUCESS");
			s.TextureOfHUD[2] = Resources.Load<Texture2D>("Texture/FAIL");
			
			// The status material starts on the success image. Each hide method sets the image
			// again anyway.
			s.StatusMaterial.mainTexture = s.TextureOfHUD[1];
			s.ProcessingMat.mainTexture = s.TextureOfHUD[0];
			s.StatusSymbol.GetComponent<Renderer>().sharedMaterial = s.StatusMaterial;
			s.BG.GetComponent<Renderer>().sharedMaterial = s.BGMaterial;
		}
		
		/// <summary>
		/// Moves the HUD far out of view.
		/// </summary>
		void SetMeFar()
		{
			transform.position = new Vector3(-1000, -1000, -1000);
		}
		
		/// <summary>
		/// Shows the processing hud.
		/// </summary>
		/// <param name="MessageToShow_WhenProcessing">Message to show_ when processing.</param>
		/// This function will show a processing hud, which has message, processing text image. Before showing ,
		/// it first hides the status image, checks for localization
		public void ShowProcessingHud(string MessageToShow_WhenProcessing)
		{
			//Ignore input until process complete.
			InputX.enabled = false;
			// A hide still pending from an earlier result must not hide this one.
			CancelInvoke("DistroyingMethod");
			// Input stays off until DistroyingMethod runs, and only the two hide methods schedule
			// it. Every show must be followed by a hide.
			gameObject.SetActive(true);
			StatusSymbol.SetActive(false);
			
			// This writes to the shared material, so every renderer using it changes too.
			ProcessingSymbol.GetComponent<Renderer>().sharedMaterial.mainTexture = TextureOfHUD[0];
			ProcessingSymbol.SetActive(true);
			
			MessageOfHud.text = PRIDALINLocalizationExtended.TranslateIfAvailable(MessageToShow_WhenProcessing);
		}

		/// <summary>
		/// Hides the processing with success.
		/// </summary>
		/// <param name="MessageToShow_OnProcessComplete">Message to show_ on process complete.</param>
		/// This function will hide the processing hud and it will show a success hud image with the success message image
		public void HideProcessingWithSuccess(string MessageToShow_OnProcessComplete)
		{
			StatusSymbol.GetComponent<Renderer>().sharedMaterial.mainTexture = TextureOfHUD[1];
			ProcessingSymbol.SetActive(false);
			StatusSymbol.SetActive(true);
			
			MessageOfHud.text = PRIDALINLocalizationExtended.TranslateIfAvailable(MessageToShow_OnProcessComplete);
			
			// The hide is scheduled by method name, so renaming DistroyingMethod stops it
			// silently. A show within these 2 seconds cancels it.
			Invoke("DistroyingMethod", 2.0f);
		}
		
		/// <summary>
		/// Hides the processing with error.
		/// </summary>
		/// <param name="MessageToShow_OnProcessFail">Message to show_ on process fail.</param>
		/// This function will hide the processing hud and it will show a fail hud image with the fail message image
		public void HideProcessingWithError(string MessageToShow_OnProcessFail)
		{
			StatusSymbol.GetComponent<Renderer>().sharedMaterial.mainTexture = TextureOfHUD[2];
			ProcessingSymbol.SetActive(false);
			StatusSymbol.SetActive(true);
			
			MessageOfHud.text = PRIDALINLocalizationExtended.TranslateIfAvailable(MessageToShow_OnProcessFail);
			
			Invoke("DistroyingMethod", 2.0f);
		}
		
		/// <summary>
		/// Distroyings the method.
		/// This function will hides the hud after the proces complete and also set to off the touch collider input again
		/// </summary>
		void DistroyingMethod()
		{
			// Turns back on the input that ShowProcessingHud turned off.
			InputX.enabled = true;
			gameObject.SetActive(false);
		}
	}
}

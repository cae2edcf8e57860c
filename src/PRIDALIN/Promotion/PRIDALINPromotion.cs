/*
 * Fetches this app's promotion list from a web service, turns each JSON entry into a
 * PRIDALINPromotionElement and routes it by its DisplayType and AdsType strings. Depending on
 * those values, an entry supplies the frame texture, adds a "More" button texture, loads a logo
 * for the alert list, or fills one of two display slots with a popup singleton. Images are read
 * from a disk cache when a usable copy exists and otherwise downloaded and saved. More-button
 * textures sit in a static list and are cycled on one shared material, so a fresh instance
 * reapplies textures loaded earlier. The class also starts the first level load and toggles
 * promotional input against InputX.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ANMiniJSON;
using System.IO;

namespace PRIDALIN.Promotion
{
    public class PRIDALINPromotion : MonoBehaviour
    {
        #region Declaration
        /// <summary>
        /// Only GooglePlay is used here: GetStoreID casts it to 2, and that number goes into the
        /// request's StoreID field.
        /// </summary>
        public enum StoreID
        {
            IOS = 1,
            GooglePlay = 2,
            Amazon = 3,
            Chinese = 4,
            Korean = 5
        }

        public delegate void OnLoadedMoreButtonTextures();
        /// <summary>
        /// Called once at least one More-button texture is on the shared material; when it is null,
        /// an error is logged and the texture is still applied.
        /// </summary>
        public OnLoadedMoreButtonTextures onLoadedMoreButtonTextures;

        public delegate void OnPromotionInteractionChanged(bool isEnabled);
        /// <summary>
        /// Raised with true or false only when EnablePromotionalInteraction or
        /// DisablePromotionInteraction actually changes the state.
        /// </summary>
        public OnPromotionInteractionChanged onPromotionInteractionChanged;

        /// <summary>
        /// Every entry that ProcessData parses without an exception is appended here, whatever its
        /// types.
        /// </summary>
        public List<PRIDALINPromotionElement> ListOfPromotionElements = new List<PRIDALINPromotionElement>();
        /// <summary>
        /// Holds the AdsType "4" entries, added before their logo textures have arrived.
        /// </summary>
        private List<PRIDALINPromotionElement> ListAlertElements = new List<PRIDALINPromotionElement>();
        private string webServiceURL = "http://promo-service.example/PromoService.asmx";
        private string webServiceLocalURL = "http://192.168.10.11:8989/PromoService.asmx";
        
        /// <summary>
        /// Created in Awake with the Unlit/Transparent shader; renderers share it through
        /// SetMoreBtnRenderer, so every texture swap shows on all of them.
        /// </summary>
        private Material m_MoreBtnMat;
        /// <summary>
        /// Index of the texture the animation shows next; it wraps to 0 when it reaches the list
        /// count.
        /// </summary>
        private int m_MoreBtnTextureIndex;
        
        /// <summary>
        /// Static, so textures persist across instances, and CanShowMoreBtn stays true once any
        /// texture has loaded.
        /// </summary>
        private static List<Texture2D> MoreBtnTextures = new List<Texture2D>();
        /// <summary>
        /// Replaced by each successful AddToFrame download.
        /// </summary>
        private static Texture2D frameTexture;

        /// <summary>
        /// Running sum of response byte counts fed in through AddDownloadedSize.
        /// </summary>
        public float TotalDownloaded;
        public TextMesh loadingText;
        public Transform loaderScaler;

        /// <summary>
        /// Assigned in Awake, so the most recently awoken instance wins.
        /// </summary>
        public static PRIDALINPromotion Instance;
        /// <summary>
        /// Set by ProcessData for DisplayType "1" entries; ShowDisplayTypeOne calls Show on it.
        /// </summary>
        private MonoBehaviour displayTypeOneObject;
        /// <summary>
        /// Set by ProcessData for DisplayType "2" entries; ShowDisplayTypeTwo calls Show on it.
        /// </summary>
        private MonoBehaviour displayTypeTwoObject;
        #endregion

        /// <summary>
        /// Starts true, so the interaction component stays off until EnablePromotionalInteraction
        /// is called.
        /// </summary>
        private bool isPromotionalInputDisabled = true;

        #region Feature: Animation by default override
        public void SetMoreBtnRenderer(Renderer moreBtn)
        {
            moreBtn.sharedMaterial = m_MoreBtnMat;
        }

        /// <summary>
        /// Every 3 seconds shows the next texture; with 3 textures the index runs 0, 1, 2, 0. It
        /// keeps looping and waiting even while the material or the list is empty.
        /// </summary>
        IEnumerator MoreBtnTextureAnimation()
        {
            while (true)
            {
                if ((m_MoreBtnMat) && (MoreBtnTextures.Count > 0))
                {
                    m_MoreBtnMat.mainTexture = MoreBtnTextures[m_MoreBtnTextureIndex];
                    m_MoreBtnTextureIndex++;

                    if (m_MoreBtnTextureIndex == MoreBtnTextures.Count)
                        m_MoreBtnTextureIndex = 0;
                }

                yield return new WaitForSeconds(3.0f);
            }
        }

        /// <summary>
        /// Tries the disk cache first: a cached image counts as usable only if its decoded width
        /// exceeds 2 pixels. A usable image is added, applied and announced, and the method returns
        /// before any download. An unusable one is destroyed, and the method falls through to
        /// download the URL.
        /// </summary>
        void AddToMoreBtn(PRIDALINPromotionElement element)
        {
            if (PRIDALINPromotionElement.Exist(element.Url))
            {
                byte[] bytes = System.IO.File.ReadAllBytes(PRIDALINPromotionElement.GetFileName(element.Url));
                Texture2D tempTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                tempTexture.LoadImage(bytes);
                
                if (tempTexture.width > 2)
                {
                    MoreBtnTextures.Add(tempTexture);
                    bytes = null;
                    System.GC.Collect();

					// Both branches put the first texture, not the newest, on the material; they
					// differ only in notifying versus logging.
					if (onLoadedMoreButtonTextures == null) {
						m_MoreBtnMat.mainTexture = MoreBtnTextures[0];
						Debug.LogError("No Listener is Added for OnLoadedMoreButtonTextures.");
					} else {
						m_MoreBtnMat.mainTexture = MoreBtnTextures[0];
						onLoadedMoreButtonTextures();
					}
                    return;
                }
                else
                {
                    bytes = null;
                    Destroy(tempTexture);
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
                }
            }

            // A successful response longer than 10 bytes is decoded, saved to the cache and
            // appended. The first-texture update and notification then run whenever the list is
            // non-empty, even if this download failed but an earlier one succeeded.
            PRIDALINHttpClient client = new PRIDALINHttpClient(element.Url);
            client.GetResponse(delegate (WWW www, bool success)
                {
                    if (success)
                    {
                        if (www.bytes.Length > 10)
                        {
                            Texture2D tempTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                            www.LoadImageIntoTexture(tempTexture);
                            PRIDALINPromotionElement.SaveImage(element.Url, tempTexture);
                            MoreBtnTextures.Add(tempTexture);
                        }
                    }
                    www.Dispose();

                    if (MoreBtnTextures.Count > 0) {
					if (onLoadedMoreButtonTextures == null) {
						m_MoreBtnMat.mainTexture = MoreBtnTextures[0];
						Debug.LogError("No Listener is Added for OnLoadedMoreButtonTextures.");
					} else {
						m_MoreBtnMat.mainTexture = MoreBtnTextures[0];
						onLoadedMoreButtonTextures();
					}
                    }

                });
        }

        static void ShowMoreIfUCan()
        {
        }
        #endregion

        #region Feature: Frame download
        /// <summary>
        /// Unlike the other loaders, this one has no disk cache: it downloads every time and
        /// overwrites the static frame texture on success.
        /// </summary>
        void AddToFrame(PRIDALINPromotionElement element)
        {
            PRIDALINHttpClient client = new PRIDALINHttpClient(element.Url);
            client.GetResponse(delegate (WWW www, bool success)
                {
                    if (success)
                    {
                        if (www.bytes.Length > 10)
                        {
                            frameTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                            www.LoadImageIntoTexture(frameTexture);
                        }
                    }
                    www.Dispose();
                });
        }
        #endregion

        #region Feature: Misc extra data collection
        public void AddDownloadedSize(float size)
        {
            // Receives byte counts from the web service callback.
            TotalDownloaded += size;
        }

        public string GetIOSVersion ()
        {
            return "N/A";
        }

        public int GetStoreID ()
        {
            // Its value is the StoreID sent with every promotion request.
            return (int)StoreID.GooglePlay;
        }
        #endregion

        #region Feature: Build Promotion List and Details
		/// <summary>
		/// Adds the element to the alert list at once, then fills ImageLogo_Texture either from the
		/// cache, using the same width-over-2 check as AddToMoreBtn, or from a download that also
		/// saves to the cache. The texture can therefore still be null while the element is already
		/// listed.
		/// </summary>
		void AddToListOfAlerts (PRIDALINPromotionElement element) {
			this.ListAlertElements.Add(element);
			if (PRIDALINPromotionElement.Exist(element.ImageLogoURL)) {
				byte[] bytes = File.ReadAllBytes(PRIDALINPromotionElement.GetFileName(element.ImageLogoURL));
				Texture2D tempTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				tempTexture.LoadImage(bytes);

				if (tempTexture.width > 2) {
					element.ImageLogo_Texture = tempTexture;
					bytes = null;
					System.GC.Collect();

					return;
				} else {
					bytes = null;
					Destroy(tempTexture);
					Resources.UnloadUnusedAssets();
					System.GC.Collect();
				}
			}

			PRIDALINHttpClient client = new PRIDALINHttpClient(element.ImageLogoURL);
			client.GetResponse(delegate (WWW www, bool success) {
				if (success) {
					if (www.bytes.Length > 10) {
						Texture2D tempTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
						www.LoadImageIntoTexture(tempTexture);
						PRIDALINPromotionElement.SaveImage(element.ImageLogoURL, tempTexture);
						element.ImageLogo_Texture = tempTexture;
					}
				}
				www.Dispose();

				ShowMoreIfUCan();
			});
		}
        /// <summary>
        /// Waits the given delay, then builds an XML request for
        /// GetAllPackageDetailByPackageIDAndInsertToken carrying the bundle ID, device type, store
        /// ID and a token field.
        /// </summary>
        IEnumerator AccessWebService(float delay)
        {
            if (delay > 0)
            {
                yield return new WaitForSeconds(delay);
            }

            PRIDALINRequestBuilder request = new PRIDALINRequestBuilder(PRIDALINRequestBuilder.Format.XML, "GetAllPackageDetailByPackageIDAndInsertToken");

            request.AddData("PackageID", PRIDALINPromotionContants.bundleID);

            int platform = 0;
            if (Application.platform == RuntimePlatform.Android)
            {
                platform = 0;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                platform = 1;
            }
            else if (Application.platform == RuntimePlatform.WP8Player)
            {
                platform = 2;
            }
			platform = 0;
			request.AddData("DeviceType", platform.ToString());

            request.AddData("StoreID", GetStoreID().ToString());

            request.AddData("DeviceToken", "token");

            // When PRIDALINAdMobConstants.isPRIDALINStoreInstalled is true, the request goes to
            // the local service address instead.
            string finalWebserviceurl = webServiceURL;
            if (PRIDALINAdMobConstants.isPRIDALINStoreInstalled)
            {
                finalWebserviceurl = webServiceLocalURL;
                Debug.Log("**** Accessing local webservice **** ");
            }
            PRIDALINHttpClient client = new PRIDALINHttpClient(finalWebserviceurl);
            client.SendData(request.EncodeToBytes());

            // On success the byte count is recorded and the text is parsed; the response is
            // disposed either way.
            client.GetResponse(delegate(WWW www, bool success) {
                if (success)
                {
                    AddDownloadedSize(www.bytes.Length);
                    ProcessData(www.text);
                }
                   
                www.Dispose();
                www = null;
                client = null;
                System.GC.Collect();

            });

            // Started right after the request is issued; nothing here makes the level load depend
            // on the response.
            StartCoroutine(LoadGameLevel());
        }

        /// <summary>
        /// After one second, loads the scene at build index 1 and then initialises the ad manager.
        /// </summary>
        IEnumerator LoadGameLevel()
        {
            yield return new WaitForSeconds(1.0f);
            Application.LoadLevel(1);
            Debug.Log("Loading complete");

            PRIDALIN.Ads.PRIDALINAdmanager.Instance.Init();
        }
            
        /// <summary>
        /// Expects a JSON array of objects. If the root is not a list, the cast yields null,
        /// root.Count throws, and the outer catch ends processing with nothing added. A malformed
        /// entry throws inside the inner try, so it is skipped without being listed while the rest
        /// continue. A slot or popup element written by an earlier entry is overwritten by a later
        /// one: two AdsType "2" entries leave the second as the image popup's currentElement.
        /// </summary>
        void ProcessData(string data)
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log(data);
            }

            try
            {
                List<object> root = Json.Deserialize(data) as List<object>;
                for (int i = 0; i < root.Count; i++)
                {
                    Dictionary<string, object> element = (Dictionary<string, object>)root[i];
                    try
                    {
                        PRIDALINPromotionElement tempElement = new PRIDALINPromotionElement(element);
                        // The type checks are exact string comparisons, so "1" and " 1" do not
                        // match. DisplayType "-1" and "0" pick frame or More-button handling,
                        // independently of the AdsType branch below.
                        if (tempElement.DisplayType == "-1")
                        {
                            AddToFrame(tempElement);
                        }
                        else if (tempElement.DisplayType == "0")
                        {
                            AddToMoreBtn(tempElement);
                        }

                        if (tempElement.AdsType == "2")
                        {
                            // It is image, 
                            PRIDALINSingleton<PRIDALINImagePopUp>.Instance.currentElement = tempElement;
                            if (tempElement.DisplayType == "1")
                            {
                                displayTypeOneObject = PRIDALINSingleton<PRIDALINImagePopUp>.Instance;
                            }
                            else if (tempElement.DisplayType == "2")
                            {
                                displayTypeTwoObject = PRIDALINSingleton<PRIDALINImagePopUp>.Instance;
                            }
                        }
                        else if (tempElement.AdsType == "1")
                        {
                            // It is alert box
                            PRIDALINSingleton<PRIDALINStartAlert>.Instance.AssignedElement = tempElement;
                            PRIDALINSingleton<PRIDALINStartAlert>.Instance.SetUp();

                            if (tempElement.DisplayType == "1")
                            {
                                displayTypeOneObject = PRIDALINSingleton<PRIDALINStartAlert>.Instance;
                            }
                            else if (tempElement.DisplayType == "2")
                            {
                                displayTypeTwoObject = PRIDALINSingleton<PRIDALINStartAlert>.Instance;
                            }
                        }
                        else if (tempElement.AdsType == "3")
                        {
                            // It is Detailed Application
                            if (tempElement.DisplayType == "1")
                            {
                                displayTypeOneObject = PRIDALINMorePopUp.Instance;
                            }
                            else if (tempElement.DisplayType == "2")
                            {
                                displayTypeTwoObject = PRIDALINMorePopUp.Instance;
                            }

                            ShowMoreIfUCan();
                        }
                        else if (tempElement.AdsType == "4")
                        {
                            // It is allert list game
                            AddToListOfAlerts(tempElement);
                        }

                        // Reached only when nothing above threw for this entry.
                        ListOfPromotionElements.Add(tempElement);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        private PRIDALINPromotionInteraction pridalinPromotionInteraction;

        #region Default override
        /// <summary>
        /// Sets Instance, empties both popup singletons, adds the interaction component and creates
        /// the shared material. Textures left in the static list from earlier are reapplied, but
        /// only a listener assigned before this Awake runs gets notified. The texture animation
        /// starts here.
        /// </summary>
        void Awake()
        {
            Instance = this;
            PRIDALINSingleton<PRIDALINStartAlert>.Instance.Empty();
            PRIDALINSingleton<PRIDALINImagePopUp>.Instance.Empty();
            pridalinPromotionInteraction = gameObject.AddComponent<PRIDALINPromotionInteraction>();

			if (m_MoreBtnMat == null) {
				m_MoreBtnMat = new Material(Shader.Find("Unlit/Transparent"));
			}

			if (MoreBtnTextures.Count > 0) {
				if (onLoadedMoreButtonTextures == null) {
					Debug.LogError("No Listener is Added for OnLoadedMoreButtonTextures.");
				} else {
					onLoadedMoreButtonTextures();
				}
				m_MoreBtnMat.mainTexture = MoreBtnTextures[0];
			}

            StartCoroutine(MoreBtnTextureAnimation());
        }

        public bool CanShowMoreBtn()
        {
            return (MoreBtnTextures.Count > 0);
        }

        /// <summary>
        /// Resets the loader bar to zero width and sets the localized loading text, then starts the
        /// web service call after a one-second delay.
        /// </summary>
        void Start()
        {
            loaderScaler.localScale = new Vector3(0.0f, 1, 1);
			loadingText.text = PRIDALINLocalizationExtended.TranslateIfAvailable("Loading") + "...";

            PRIDALINAndroidProcedures.Instance.SetUpPauseOnCall();
            PRIDALINHandling.MakeChildOfPRIDALIN(transform);

				StartCoroutine(AccessWebService(1.0f));
        }
        #endregion

        #region Public Feature: Called by other external class or object
        public void ShowMorePopup()
        {
            PRIDALINMorePopUp.Instance.Show();
        }

        public void ShowImagePopup()
        {
            PRIDALINSingleton<PRIDALINImagePopUp>.Instance.Show();
        }

        public void ShowListAlert()
        {
            PRIDALINListAlert.Instance.Show();
        }

        public void ShowLanguageSelection()
        {
            PRIDALINMultiLanguageMenu.Instance.Show();
        }

        public void ShowDisplayTypeOne()
        {
            if (displayTypeOneObject != null)
            {
                // Invoke looks up the method by name, so the stored component must have a method
                // named Show.
                displayTypeOneObject.Invoke("Show", 0);
            }
        }

        public void ShowDisplayTypeTwo()
        {
            if (displayTypeTwoObject != null)
            {
                displayTypeTwoObject.Invoke("Show", 0);
            }
        }
        #endregion

        #region Promotion Interaction
        public bool IsPromotionalInputDisabled
        {
            get
            {
                return this.isPromotionalInputDisabled;
            }
        }

        private static bool lastInputStatus;
        /// <summary>
        /// Acts only when input is currently disabled, so a second call leaves the first camera in
        /// place. It enables the raycast interaction component with the given camera and turns
        /// InputX off. It then replaces any old PRIDALINPromotionFlag object with a new one and
        /// raises the change event with true.
        /// </summary>
        public void EnablePromotionalInteraction(Camera AssignedCamera)
        {
            if (this.isPromotionalInputDisabled)
            {
                this.isPromotionalInputDisabled = false;
                pridalinPromotionInteraction.assignedCamera = AssignedCamera;
                pridalinPromotionInteraction.enabled = !this.isPromotionalInputDisabled;

                InputX.enabled = false;

                if (PRIDALINPromotionFlag)
                    Destroy(PRIDALINPromotionFlag);
                this.PRIDALINPromotionFlag = new GameObject("PRIDALINPromotionFlag");

                if (onPromotionInteractionChanged != null)
                {
                    onPromotionInteractionChanged(true);
                }
            }
        }

        /// <summary>
        /// Mirrors EnablePromotionalInteraction: it runs only when interaction is on, turns InputX
        /// back on, destroys the flag object and raises the change event with false.
        /// </summary>
        public void DisablePromotionInteraction()
        {
            if (!this.isPromotionalInputDisabled)
            {
                this.isPromotionalInputDisabled = true;
                pridalinPromotionInteraction.enabled = !this.isPromotionalInputDisabled;
                InputX.enabled = true;

                if (PRIDALINPromotionFlag)
                    Destroy(PRIDALINPromotionFlag);

                if (onPromotionInteractionChanged != null)
                {
                    onPromotionInteractionChanged(false);
                }
            }
        }

        /// <summary>
        /// Exists only while promotional interaction is enabled; it is created on enable and
        /// destroyed on disable.
        /// </summary>
        private GameObject PRIDALINPromotionFlag;
        #endregion
        public string ProcessLink(string packageID)
        {
            return packageID;
        }
    }
}

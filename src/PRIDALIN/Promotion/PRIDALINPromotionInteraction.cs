using UnityEngine;
using PRIDALIN.Ads;

namespace PRIDALIN.Promotion
{
    public class PRIDALINPromotionInteraction : PRIDALINSingleton<PRIDALINPromotionInteraction>
    {
        #region Feature: Interaction with button
        private string LastHittedObjName;
        public Camera assignedCamera;

        void Start()
        {
            this.enabled = false;
        }

        #region Auxiliary
        public void PlayBtnSound()
        {
            #if !UNITY_WP8
            PRIDALINPromotionExtraConfig.Instance.PlayBtnClickSound();
            #endif
        }

        private float lastTimeEscapeClicked = 0f;

        #endregion    

        void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (assignedCamera)
                {
                    RaycastHit hit;

					if (Physics.Raycast(assignedCamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f))
                    {
						if(LastHittedObjName  == hit.transform.name){
							if (LastHittedObjName == "PRIDALINExit_No_Btn")
							{
								PlayBtnSound();
								PRIDALINExitPopup.Instance.Close();
							}
							else if (LastHittedObjName == "PRIDALINExit_Yes_Btn")
							{
								PlayBtnSound();
								PRIDALINExitPopup.Instance.Close();
								CallBackDelay.Instance.WaitAndCall(0.5f, delegate {
									Debug.Log("Application.Quit()");
									Application.Quit();
								});
							}
							else if (LastHittedObjName == "PRIDALINStartAlert_No_Btn")
							{
								PlayBtnSound();
								PRIDALINSingleton<PRIDALINStartAlert>.Instance.Close();
							}
							else if (LastHittedObjName == "PRIDALINStartAlert_Yes_Btn")
							{
								PlayBtnSound();
								PRIDALINSingleton<PRIDALINStartAlert>.Instance.Action();
							}
							else if (LastHittedObjName == "PRIDALINImagePopup_CloseButton")
							{
								PRIDALINSingleton<PRIDALINImagePopUp>.Instance.Close();
							}
							else if (LastHittedObjName == "PRIDALINImagePopup_ImageBG")
							{
								PlayBtnSound();
								PRIDALINSingleton<PRIDALINImagePopUp>.Instance.Action();
							}
							else if (LastHittedObjName == "MorePop_CloseButton")
							{
								PlayBtnSound();
								PRIDALINMorePopUp.Instance.Close();
							}
							else if (LastHittedObjName == "PRIDALINListAlert_CloseButton")
							{
								PlayBtnSound();
								PRIDALINListAlert.Instance.Close();
							}
							else if (LastHittedObjName.Contains("MorePop_Action"))
							{
								PlayBtnSound();
								PRIDALINMorePopUp.Instance.ProcessInteraction(LastHittedObjName);
							}
							else if (LastHittedObjName.Contains("Language_"))
							{
								PlayBtnSound();
								PRIDALINMultiLanguageMenu.Instance.ProcessInput(hit.transform);
							}
						}
                    }

					LastHittedObjName = string.Empty;
                }
            }
            else
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (assignedCamera)
                    {
                        RaycastHit hit;
						if (Physics.Raycast(assignedCamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f))
                        {             
							LastHittedObjName = hit.transform.name;
                        }
                    }
                }
            }

			// on pc's escape button
			#if UNITY_STANDALONE
			if (Input.GetKeyUp(KeyCode.Escape)) {
				if(assignedCamera){
					if(Time.time - lastTimeEscapeClicked > 2.0f){
						lastTimeEscapeClicked = Time.time;
						assignedCamera.transform.parent.SendMessage("Close", SendMessageOptions.DontRequireReceiver);
						
						if(assignedCamera.name == "Camera_PRIDALINMore" && PRIDALINExitPopupInteraction.wasCallingExitPopup){
							PRIDALINMorePopUp.callExitPopupUponExit = true;
						}
					}
				}
			}
			#endif
        }
        #endregion
    }
}

/*
 * A promotional pop-up that fills its text meshes and material colours from AssignedElement,
 * slides in from above and slides out when a button is pressed. Show runs SetUp once; only when
 * the promotion reports input disabled does it enable promotional interaction for ThisCamera,
 * activate the object and start AnimateToShow. Close and Action both start AnimateToHide, and
 * Action also opens the element's processed store link. CanInteract is cleared while either
 * animation runs, so button presses mid-slide are ignored. AnimateToHide ends by disabling
 * promotion interaction and deactivating the object, ready for the next Show.
 */
using UnityEngine;
using System.Collections;
using System;

namespace PRIDALIN.Promotion
{
    public class PRIDALINStartAlert : PRIDALINSingleton<PRIDALINStartAlert> {
        public TextMesh Title, Message, No, Yes;
        public Renderer TitleRenderer, ButtonRenderer, MainBGRenderer;
        public float MaxMessageSize;
        public Transform CommonParent;
        public Camera ThisCamera;
        public bool DataLoaded;
        public PRIDALINPromotionElement AssignedElement;
        /// <summary>
        /// Cleared at the start of each slide coroutine and set again when it ends; Close and
        /// Action check it first.
        /// </summary>
        bool CanInteract = true;
        bool isFirstTime = true, isSetup;

        /// <summary>
        /// Editor-only lookup that fills unset references from fixed child names. Only a null Title
        /// triggers the seven text and renderer lookups, so if Title is set the other six stay as
        /// they are.
        /// </summary>
        void OnDrawGizmos()
        {
            if (ThisCamera == null)
            {
                ThisCamera = transform.FindChild("Camera").GetComponent<Camera>();
            }

            if (CommonParent == null)
            {
                CommonParent = transform.FindChild("CommonParent");
            }


            if (Title == null)
            {
                Title = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Title_Text").GetComponent<TextMesh>();
                Message = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_Message").GetComponent<TextMesh>();
                No = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                Yes = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_Yes_Btn").FindChild("Label_Text").GetComponent<TextMesh>();
                TitleRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_UpperPanel").GetComponent<Renderer>();
                // The No button's renderer alone; SetUp colours its shared material, so every
                // button drawn with that material takes the colour.
                ButtonRenderer = transform.FindChild("CommonParent").FindChild("Btns").FindChild("PRIDALINStartAlert_No_Btn").GetComponent<Renderer>();
                MainBGRenderer = transform.FindChild("CommonParent").FindChild("PRIDALINStartAlert_BG").GetComponent<Renderer>();
            }
        }

        void Start()
        {
            PRIDALINHandling.MakeChildOfPRIDALIN(transform);
            // The alert starts hidden and kept across scene loads; Show is what activates it.
            gameObject.SetActive(false);
            DontDestroyOnLoad(gameObject);
        }

        IEnumerator AnimateToShow()
        {
            CanInteract = false;
            // Begins 35 units above its rest position, then waits half a second before sliding.
            Vector3 StartPoint = new Vector3(0, 35, -1.651632f);
            CommonParent.localPosition = StartPoint;
            yield return new WaitForSeconds(0.5f);
            float TimeStarted = Time.time;
            while (Time.time - TimeStarted < 1)
            {
                // Each frame moves a deltaTime*20 share of the remaining gap: at 60 fps about a
                // third, so 35 becomes about 23.3 after one frame. Lerp clamps that share at 1, so
                // a frame over 50 ms snaps to the target. Time.time and WaitForSeconds are scaled,
                // so this waits while Time.timeScale is 0.
                CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, new Vector3(0, 0, -1.651632f), Time.deltaTime * 20);
                yield return new WaitForEndOfFrame();
            }
            CanInteract = true;
        }

        public void Close()
        {
            if (CanInteract)
            {
                StartCoroutine(AnimateToHide());
            }
        }

        public void Action()
        {
            if (CanInteract)
            {
                // StartCoroutine runs AnimateToHide up to its first yield before returning, so
                // CanInteract is already false when the link opens.
                StartCoroutine(AnimateToHide());
                Application.OpenURL(PRIDALINPromotion.Instance.ProcessLink(AssignedElement.StoreURL));
            }
        }

        IEnumerator AnimateToHide()
        {
            CanInteract = false;
            float TimeStarted = Time.realtimeSinceStartup;
            Vector3 StartPoint = new Vector3(0, 0, -1.651632f);
            Vector3 Target = new Vector3(0, 30, -1.651632f);
            CommonParent.localPosition = StartPoint;

            // The one-second limit uses unscaled time, but the Lerp step uses scaled
            // Time.deltaTime, so with Time.timeScale at 0 the loop ends without moving.
            while (Time.realtimeSinceStartup - TimeStarted < 1)
            {
                CommonParent.localPosition = Vector3.Lerp(CommonParent.localPosition, Target, Time.deltaTime * 20);
                yield return new WaitForEndOfFrame();
            }
            CanInteract = true;
            PRIDALINPromotion.Instance.DisablePromotionInteraction();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Runs once, to its end. Later calls return at once, so a new AssignedElement is not applied.
        /// </summary>
        public void SetUp()
        {
            if (isSetup)
            {
                return;
            }
            Title.text = AssignedElement.GameName;
            // ButtonText must be two comma-separated "label_flag" entries, e.g. "Later_0,Get_1"
            // gives No "Later" and Yes "Get". Fewer parts throw to Show's catch before isSetup is
            // set, so the next call tries again.
            string[] ButtonNames = AssignedElement.ButtonText.Split(',');
            string[] NoInfo = ButtonNames[0].Split('_');
            string[] YesInfo = ButtonNames[1].Split('_');
            No.text = NoInfo[0];
            Yes.text = YesInfo[0];

            string NameNoBtn = "PRIDALINStartAlert_No_Btn";
            string NameYesBtn = "PRIDALINStartAlert_Yes_Btn";

            // A flag of "0" on the No entry keeps the names; any other value swaps them. The names
            // go on the Label_Text objects, not on the button parents. The Yes entry's flag is
            // never read, and an entry without "_" throws to Show's catch.
            if (NoInfo[1] == "0")
            {
                No.name = NameNoBtn;
                Yes.name = NameYesBtn;
            }
            else
            {
                No.name = NameYesBtn;
                Yes.name = NameNoBtn;
            }

            // Null or under four characters falls back to the default text; otherwise each full
            // stop ends a line, so "Fun. Free." becomes "Fun.\n Free.\n".
            if (AssignedElement.BackgroundMessage == null || AssignedElement.BackgroundMessage.Length < 4)
            {
                Message.text = "FREE for Limited Time!!\nDownload Now?";
            }
            else
            {   
                try{
                    Message.text = AssignedElement.BackgroundMessage.Replace(".", ".\n");
                }catch{
                    Message.text = "FREE for Limited Time!!\nDownload Now?";
                }
            }
            // A bad colour string stops the block at that point; colours set before it are kept,
            // then the catch overwrites title, button text and the three materials. Message keeps
            // whatever colour it had.
            try
            {
                Title.color = HexToColor(AssignedElement.HeaderTextColor);
                Yes.color = No.color = HexToColor(AssignedElement.ButtonTextColor);
                TitleRenderer.sharedMaterial.color = HexToColor(AssignedElement.HeaderColor);
                ButtonRenderer.sharedMaterial.color = HexToColor(AssignedElement.ButtonColor);
                MainBGRenderer.sharedMaterial.color = HexToColor(AssignedElement.BackgroundColor);
                Message.color = HexToColor(AssignedElement.BackgroundTextColor);
            }
            catch(Exception e)
            {
                print(e.Message + "," + e.StackTrace);
                Title.color = Yes.color = No.color = Color.white;
                TitleRenderer.sharedMaterial.color = new Color(0, 0, 1, 1);
                ButtonRenderer.sharedMaterial.color = new Color(0, 0, 1, 1);
                MainBGRenderer.sharedMaterial.color = new Color(0.8627451f, 1, 1, 1);
            }
            // Reached only when nothing above threw, so a failed setup is retried by the next
            // Show.
            isSetup = true;
        }

        public void Show()
        {
            try
            {
                SetUp();
                // When promotional input is not disabled, Show does nothing beyond SetUp.
                if (PRIDALINPromotion.Instance.IsPromotionalInputDisabled)
                {
                    PRIDALINPromotion.Instance.EnablePromotionalInteraction(ThisCamera);
                    gameObject.SetActive(true);
                    StartCoroutine(AnimateToShow());
                }
            }
            catch(Exception e)
            {
                Debug.Log(e.Message + "," + e.StackTrace);
            }
        }

        /// <summary>
        /// Word-wraps a text mesh: words are appended one at a time, the rendered width is
        /// measured, and a word that pushes it past TextTextMaxLength is moved to a new line. With
        /// a limit of 2 and words one unit wide, "aa bb" overflows and becomes "aa \nbb", keeping
        /// the space before the break. For multi-line text the measured width is the widest line.
        /// </summary>
        public void SetText(TextMesh txtMesh , float TextMaxLength)
        {
            TextMesh Txt = txtMesh;
            string TemptText = Txt.text.ToString();
            string[] AllWords = TemptText.Split(' ');
            string newTemptText = string.Empty;

            for (int i = 0; i < AllWords.Length; i++)
            {
                string CurrentWord = AllWords[i].Trim();

                if (i == 0)
                {
                    newTemptText = AllWords[0];
                    TemptText = newTemptText;
                    Txt.text = TemptText;
                }
                if (i > 0)
                {
                    newTemptText = newTemptText + " " + CurrentWord;
                    TemptText = newTemptText;
                    Txt.text = TemptText;
                }

                // World-space renderer bounds, so the limit is in world units and depends on the
                // object's scale.
                float TxtLenth = Txt.GetComponent<Renderer>().bounds.size.x;

                if (TxtLenth > TextMaxLength)
                {
                    newTemptText = newTemptText.Substring(0, newTemptText.Length - CurrentWord.Length);
                    newTemptText = newTemptText + "\n" + CurrentWord;
                    TemptText = newTemptText;
                    Txt.text = TemptText;
                }
            }
        }

        Color HexToColor(string Hex)
        {
            // Expects "#RRGGBB". The first character is dropped whatever it is, and after it only
            // "000" is treated as three digits; any other string shorter than six characters
            // throws. Alpha stays 1 from Color.white.
            Hex = Hex.Substring(1);  //remove #
            Hex = Hex.ToUpper();

            if (Hex == "000")
            {
                return new Color(0, 0, 0, 1);
            }

            // For "#ff8000": FF gives r 1, 80 gives g 128/255 ≈ 0.502, 00 gives b 0.
            string r = Hex.Substring(0, 2);
            string g = Hex.Substring(2, 2);
            string b = Hex.Substring(4, 2);
            Color returnTempt = Color.white;

            returnTempt.r = HexToInt(r) / 255f;
            returnTempt.g = HexToInt(g) / 255f;
            returnTempt.b = HexToInt(b) / 255f;
            return returnTempt;
        }

        int HexToInt(string hex)
        {
            char first = hex[0];
            char second = hex[1];

            return HexDigitToInt(first) * 16 + HexDigitToInt(second);

        }

        int HexDigitToInt(char hexChar)
        {
            if (Char.IsDigit(hexChar))
                return int.Parse(hexChar.ToString());
            else
                return ((int)hexChar) + 10 - 65;
        }
    }
}

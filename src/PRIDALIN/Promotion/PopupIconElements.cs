/*
 * Binds one more-popup icon slot to a promotion element. A null element hides the slot. Otherwise
 * the slot is renamed so the interaction code's "MorePop_Action" match routes taps to it, the
 * title is capped at three lines, and the icon gets a new material showing the element's logo.
 */
using UnityEngine;

namespace PRIDALIN.Promotion{
[System.Serializable]
public class PopupIconElements {
	public Transform Button;
	public Renderer GameIcon;
	public TextMesh GameTitle;

	public Transform mainTransform;

	public PopupIconElements() {
	}

	public PopupIconElements(Transform t) {
		this.mainTransform = t;

		this.Button = t.FindChild("GameDownload");
		this.GameIcon = t.FindChild("GameIcon").GetComponent<Renderer>();
		this.GameTitle = t.FindChild("GameTitle").GetComponent<TextMesh>();
	}

	public void Set (PRIDALINPromotionElement element) {
		if (element == null) {
			this.mainTransform.gameObject.SetActive(false);
			return;
		}

		string _s;

		this.mainTransform.gameObject.SetActive(true);
		this.mainTransform.name = "MorePop_Action_IconElements$" + element.StoreURL;
		this.GameTitle.text = element.GameName;

		// limit this size of this game name
		PRIDALINSingleton<PRIDALINStartAlert>.Instance.SetText(this.GameTitle, PRIDALINMorePopUp.Instance.newMaxMessageSize);

		_s = this.GameTitle.text;
		// Keeps the text before the third newline and appends "...": "A\nB\nC\nD" stops with i at
		// 6, i-- gives 5, and the result is "A\nB\nC...".
		if (_s.Split('\n').Length > 3) {
			int i, j;
			i = j = 0;
			while (j < 3) {
				if (_s[i] == '\n') {
					j++;
				}
				i++;
			}
			i--;
			_s = _s.Substring(0, i) + "...";
			this.GameTitle.text = _s;
		}

		Material mat = new Material(Shader.Find("Unlit/Transparent"));
		mat.mainTexture = element.ImageLogo_Texture;
		mat.name = this.Button.name;
		this.GameIcon.sharedMaterial = mat;
	}
}
}

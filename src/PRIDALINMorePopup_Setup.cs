/*
 * At start, portrait screens get the portrait layout and 2 columns; all others, square included,
 * get landscape and 3.
 */
using UnityEngine;
using PRIDALIN.Promotion;

public class PRIDALINMorePopup_Setup : MonoBehaviour {
	public GameObject portrait, landscape;

	void Start () {
		if (Screen.width < Screen.height) {
			PRIDALINMorePopUp.Columns = 2;
			portrait.SetActive(true);
			landscape.SetActive(false);
		}else{
			PRIDALINMorePopUp.Columns = 3;
			portrait.SetActive(false);
			landscape.SetActive(true);
		}
	}
}

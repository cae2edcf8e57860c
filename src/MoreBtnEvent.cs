/*
 * A mouse click released over this collider calls the promotion's ShowDisplayTypeTwo.
 */
using UnityEngine;

public class MoreBtnEvent : MonoBehaviour {

	void OnMouseUpAsButton()
    {
        PRIDALIN.Promotion.PRIDALINPromotion.Instance.ShowDisplayTypeTwo();
    }
}

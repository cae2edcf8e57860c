/*
 * Without a promotion instance, Start reloads scene 0. With one, Start passes the More button
 * renderer and calls ShowDisplayTypeOne. The More button is hidden on enable and shown when
 * CanShowMoreBtn allows, checked at once and on each onLoadedMoreButtonTextures event.
 */
using UnityEngine;
using PRIDALIN;

public class WebserviceDemo : MonoBehaviour {
    public Renderer moreBtnRenderr;
    public GameObject MoreBtn;
    // Use this for initialization
    void Start () {
        if(!PRIDALIN.Promotion.PRIDALINPromotion.Instance)
        {
            Application.LoadLevel(0);
            return;
        }
        PRIDALIN.Promotion.PRIDALINPromotion.Instance.SetMoreBtnRenderer(moreBtnRenderr);
        PRIDALIN.Promotion.PRIDALINPromotion.Instance.ShowDisplayTypeOne();
    }

    void OnEnable()
    {
        MoreBtn.SetActive(false);
        // OnEnable runs before Start, so this check skips subscribing when no instance exists.
        if (PRIDALIN.Promotion.PRIDALINPromotion.Instance)
        {
            ShowMoreBtn();
            PRIDALIN.Promotion.PRIDALINPromotion.Instance.onLoadedMoreButtonTextures += ShowMoreBtn;
        }
    }

    void OnDisable()
    {
        if (PRIDALIN.Promotion.PRIDALINPromotion.Instance)
        {
            // Paired with the subscription in OnEnable so repeated enables add one handler each
            // time.
            PRIDALIN.Promotion.PRIDALINPromotion.Instance.onLoadedMoreButtonTextures -= ShowMoreBtn;
        }

    }

    void ShowMoreBtn()
    {
        if(PRIDALIN.Promotion.PRIDALINPromotion.Instance.CanShowMoreBtn())
        {
            MoreBtn.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}

/*
 * Holds a current and an inspector-hidden last language; this class never reads them.
 */
using UnityEngine;

public class PRIDALINLocaliztionSetLanguageDemo : MonoBehaviour {

    public PRIDALIN.PRIDALINLocalizationController.Language currentLanguage;   
    [HideInInspector]
	public PRIDALIN.PRIDALINLocalizationController.Language lastLanguage;

}

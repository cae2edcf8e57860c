/*
 * Loads the "splash_as_loading" texture into a new unlit material on this renderer, then sizes the
 * object by the screen aspect ratio.
 */
using UnityEngine;

public class SetSplashAsLoading : MonoBehaviour
{
    void Start ()
    {
        var loadingResource = Resources.Load<Texture2D> ("splash_as_loading");
        var newMaterial = new Material(Shader.Find("Unlit/Texture"));
        newMaterial.mainTexture = loadingResource;
        GetComponent<Renderer>().sharedMaterial = newMaterial;

        var aspectRatio = PRIDALIN.ScreenX.aspectRatio;

        if (aspectRatio < 1)
        {
            transform.localScale = new Vector3(7.5f, 10f, 1);
        }
        else
        {
            // Scales all axes by aspect/1.3333334, so 16:9 gives about 17.78 by 13.33, and the
            // next line raises it by 1.67.
            transform.localScale = new Vector3(13.333333f, 10f, 1) * aspectRatio / 1.3333334f;
            transform.localPosition += Vector3.up * (aspectRatio / 1.3333334f - 1f) * 0.5f * 10f;
        }
    }
}

/*
 * Pulses this object and the linked high-score transform while visible. ScaleSizeDown and
 * ScaleSizeUp each change the x and y scale over ten 0.05-second steps and then start the other,
 * so the loop continues until OnBecameInvisible stops both and restores the scales captured in
 * Start.
 */
using System.Collections;
using UnityEngine;

public class NewHighscore : MonoBehaviour
{
    public Transform _HighScore;
    private Transform _transNew;
    private bool flag;
    private Vector3 highscoreScale;
    private Vector3 newScale;

    private IEnumerator ScaleSizeDown()
    {
        // Ten steps shrink this object by 0.001 and the high-score object by 0.0003 in total,
        // which ScaleSizeUp then adds back.
        for (int i = 0; i < 10; i++)
        {
            this._transNew.localScale = new Vector3(this._transNew.localScale.x - 0.0001f, this._transNew.localScale.y - 0.0001f, this._transNew.localScale.z);
            this._HighScore.localScale = new Vector3(this._HighScore.localScale.x - 3E-05f, this._HighScore.localScale.y - 3E-05f, this._HighScore.localScale.z);
            yield return new WaitForSeconds(0.05f);
        }
        base.StartCoroutine("ScaleSizeUp");
    }

    private IEnumerator ScaleSizeUp()
    {
        for (int i = 0; i < 10; i++)
        {
            this._transNew.localScale = new Vector3(this._transNew.localScale.x + 0.0001f, this._transNew.localScale.y + 0.0001f, this._transNew.localScale.z);
            this._HighScore.localScale = new Vector3(this._HighScore.localScale.x + 3E-05f, this._HighScore.localScale.y + 3E-05f, this._HighScore.localScale.z);
            yield return new WaitForSeconds(0.05f);
        }
        base.StartCoroutine("ScaleSizeDown");
    }

    private void Start()
    {
        this._transNew = base.transform;
        this.newScale = this._transNew.localScale;
        this.highscoreScale = this._HighScore.localScale;
    }

    private void OnBecameVisible()
    {
        base.StartCoroutine("ScaleSizeDown");
    }

    private void OnBecameInvisible()
    {
        // Stopping by name works because both coroutines are started by name.
        base.StopCoroutine("ScaleSizeUp");
        base.StopCoroutine("ScaleSizeDown");
        this._transNew.localScale = this.newScale;
        this._HighScore.localScale = this.highscoreScale;
    }
}

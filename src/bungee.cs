/*
 * Animates one small sprite of a drawn line. On Start it takes the current line's colour number
 * and remembers its starting position, scale and colour. Each effect runs for about 0.3 seconds of
 * curve time: forward bounces position and scale; back does the same while fading alpha and then
 * destroys the object it was given; alphaGoingZero only fades and then destroys.
 */
using UnityEngine;
using System.Collections;

public class bungee : MonoBehaviour {

    public bool LetsMove = true;

    public Transform myTr;
    public Vector3 _last;
    public SpriteRenderer SprRenderer;

    public bungee _bung;

    public int myColorNumber;

    public AnimationCurve PathPosition;
    public AnimationCurve PathAlpha;
    public AnimationCurve PathScale;

    private Vector3 StartScale;
    private Vector3 StartPosition;
    private Color CurColor;

    private float MaxTimer = 0.3f;
    
    void Start () {

        myTr = transform;

        myColorNumber = LineMacker.line_Macker.curNumberLine;
        // Only objects named bungeeSprite get the line colour; others keep their renderer's
        // colour, which CurColor then records.
        if (myTr.name == "bungeeSprite")
            SprRenderer.color = test._test.ListColorLines[myColorNumber];

        StartScale = myTr.localScale;
        StartPosition = myTr.localPosition;

        CurColor = SprRenderer.color;
    }

    //Анимации
    #region
    public void AnimForward() {
        StartCoroutine("forward");
    }
    IEnumerator forward() {
        float curTime = 0;
        // Each step waits 0.01 s but advances curTime by Time.deltaTime, so the curves follow
        // frame time; at 60 fps each step adds about 0.017.
        while(curTime < MaxTimer) {
            ChangeParametrsForAnim(curTime);
            yield return new WaitForSeconds(.01f);
            curTime += Time.deltaTime;
        }
        // Scale is restored, but position stays at the curve's last value.
        myTr.localScale = StartScale;
    }

    public void AnimBack(GameObject go) {
        StartCoroutine("back", go);
    }
    IEnumerator back(GameObject _go) {
        float curTime = 0;
        while(curTime < MaxTimer) {
            ChangeParametrsForAnim(curTime);

            CurColor = new Color(CurColor.r, CurColor.g, CurColor.b, PathAlpha.Evaluate(curTime));
            SprRenderer.color = CurColor;  
                        
            yield return new WaitForSeconds(.01f);
            curTime += Time.deltaTime;
        }
        myTr.localScale = StartScale;
        // The object given here is the parent GameObject passed by bungeeParent, destroyed once
        // this sprite's fade ends.
        Destroy(_go);       
    }

    public void AlphaGoingZero(GameObject _go) {
        StartCoroutine("alphaGoingZero", _go);
    }
    IEnumerator alphaGoingZero(GameObject go) {
        float curTime = 0;
        while (curTime < MaxTimer) {
            CurColor = new Color(CurColor.r, CurColor.g, CurColor.b, PathAlpha.Evaluate(curTime));
            SprRenderer.color = CurColor;

            yield return new WaitForSeconds(.01f);
            curTime += Time.deltaTime;
        }
        Destroy(go);
    }

    /// <summary>
    /// Position y becomes the start value plus the curve value; scale x and y both take the scale
    /// curve, and z keeps its starting value.
    /// </summary>
    public void ChangeParametrsForAnim(float _curTimer) {
        Vector3 NewPOs = new Vector3(StartPosition.x, StartPosition.y + PathPosition.Evaluate(_curTimer), StartPosition.z);
        Vector3 NexScale = new Vector3(PathScale.Evaluate(_curTimer), PathScale.Evaluate(_curTimer), StartScale.z);

        myTr.localPosition = NewPOs;
        myTr.localScale = NexScale;
    }
    #endregion


}

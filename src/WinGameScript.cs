/*
 * Drives the win window. NewWinGameWindow picks praise for 100% or a completion message otherwise,
 * and lays out the buttons. It then shows the window and slides it in, and plays a fullscreen ad
 * at the end. WinGameMenuBack slides the window out and hides it, then sets LineMacker's
 * MenuIsActive. Original button positions are stored once and reused for every layout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinGameScript : MonoBehaviour {

	public UnityEngine.UI.Text PercentText;

	public UnityEngine.UI.Text WindowName;

	public AnimationCurve PathPositionLeft;

	public AnimationCurve PathPositionBack;

	public RectTransform CurWindowTr;

    public List<RectTransform> ListButtons;

    /// <summary>
    /// Static, so the stored positions outlive this component and are shared by all instances.
    /// </summary>
    static List<Vector3> ListStatickVector = new List<Vector3>();

    private static bool initialiListStatic = true;

    void OnEnable()
    {

        MenuCore._Menu_core._audio.WinGameSound();

    }

    public void NewWinGameWindow ()
    {

        // Stores the positions before any layout moves the buttons, so later layouts always start
        // from the scene's original slots.
        if(initialiListStatic)
        {

            foreach (RectTransform _t in ListButtons)
            {

                ListStatickVector.Add(_t.localPosition);

            }

            initialiListStatic = false;

        }

        if(MenuCore._Menu_core.winGamePercent==100)
            {

            // The integer Random.Range excludes its upper bound, so id is 1 to 5 and every case
            // can be chosen.
            int id = Random.Range(1,6);

            switch (id)
            {

                case 1:

                    PercentText.text = "Well Done!";

                    break;
                case 2:

                    PercentText.text = "Excellent!";

                    break;
                case 3:

                    PercentText.text = "It's amazing!";

                    break;
                case 4:

                    PercentText.text = "You are so smart!";

                    break;
                case 5:

                    PercentText.text = "Best Score!";

                    break;

            }

        }
			else {
         
            // Reuses the percent text MenuCore is showing, for example "50%".
            PercentText.text = "Compleating the level with " + MenuCore._Menu_core.percentText.text;

		}

		if (ChekPercent()) {

			MoveButtonsWin();

		} else {

			MoveButtonsKeepPlay();
		}

		CurWindowTr.gameObject.SetActive (true);


		StartCoroutine ("winMenuMove");

    }

	private IEnumerator winMenuMove()
	{

		float MaxTimer = 0.3f;

		Vector3 StartTr = CurWindowTr.localPosition;

		float curTime = 0;
		
		while(curTime < MaxTimer) {
			
			// The curve gives the absolute x position; y and z are kept.
			Vector3 curTr = new Vector3(PathPositionLeft.Evaluate(curTime),StartTr.y, StartTr.z);
		
			CurWindowTr.localPosition = curTr;
			
			yield return new WaitForSeconds(0.01f); curTime+=Time.deltaTime;

		}

		// Puts the window back at its starting position once the slide ends, then requests the ad.
		CurWindowTr.localPosition = StartTr ;

		MenuCore._Menu_core.FullsScreenADS ();
	}

	public void WinGameMenuBack()
	{

		StartCoroutine ("winMenuMoveBack");

	}

	private IEnumerator winMenuMoveBack()
	{
		
		float MaxTimer = 0.2f;
		
		Vector3 StartTr = CurWindowTr.localPosition;
		
		float curTime = 0;
		
		while(curTime < MaxTimer) {
			
			Vector3 curTr = new Vector3(PathPositionBack.Evaluate(curTime),StartTr.y, StartTr.z);
			
			CurWindowTr.localPosition = curTr;
			
			yield return new WaitForSeconds(0.01f); curTime+=Time.deltaTime;
			
		}
		
		// The window is hidden before its position is restored, so the reset is never seen.
		CurWindowTr.gameObject.SetActive (false);

		CurWindowTr.localPosition = StartTr ;

		LineMacker.line_Macker.MenuIsActive = true;
		
	}

    public bool ChekPercent()
    {

        if (MenuCore._Menu_core.winGamePercent >= 100) {

            return true;

		}

		return false;

    }

    /// <summary>
    /// Hides the first button and moves each later button into the previous slot. With three
    /// buttons, button 2 takes slot 1 and button 1 takes slot 0.
    /// </summary>
    public void MoveButtonsWin()
    {

        ListButtons[0].gameObject.SetActive(false);

        for (int i = ListButtons.Count - 1; i > 0; i--)
        {

            ListButtons[i].localPosition = ListStatickVector[i - 1];

        }

    }

    public void MoveButtonsKeepPlay()
    {

        ListButtons[0].gameObject.SetActive(true);

        // Shows the first button again and returns every button to its own stored slot.
        for (int i = 0; i < ListStatickVector.Count; i++)
        {

            ListButtons[i].localPosition = ListStatickVector[i];

        }

    }

    public void MyEnable()
	{
		// Hides the window 0.2 seconds later.
		Invoke ("Enable", 0.2f);
	}

	public void Enable()
	{
		CurWindowTr.gameObject.SetActive(false);
	}

}

/*
 * Runs the level-select screen for the current pack. Each time the screen is enabled it shows the
 * pack name, numbers all level buttons into Dictin_Button, and loads the pack's level lines into
 * test._test.LevelList5x5. It then has SaveInPlayerPrefs update the stars, which must come after
 * the buttons are registered. SlideLevels pages between four pages by animating myRawImageTr along
 * a curve, and highlights the matching page indicator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeLevel : MonoBehaviour {

	private Vector3 StartRawImagePosition;
	private float MaxTimer = 0.6f;
	public AnimationCurve PathPositionRight;
	public AnimationCurve PathPositionLeft;
	public AnimationCurve curPath;
	public UnityEngine.UI.Text PuckName;

	public List<RectTransform> ListMenuGo;

	public List<GameObject> ListActiveImage;

	public RectTransform myRawImageTr;

	public Dictionary<string,ButtonClass> Dictin_Button = new Dictionary<string,ButtonClass> ();

	/// <summary>
	/// Current page index, held between 0 and 3 by SlideLevels.
	/// </summary>
	private int counterConroller ;
	public static ChangeLevel changeLeveL;

	public List<ParentButtons> parentButtons; 

	public List<GameObject> ListNeedMoreStars;

	public List<ParamLockedMoreStars> LockedLevelsImg;

    void Awake() {

		// Static handle so other scripts can reach the active level screen.
		changeLeveL = this;

	}

	void OnEnable()
	{

		PuckName.text = PuckChangeName (MenuCore._Menu_core.CurPackageName);

		AddDictinary ();

		SortLevels(MenuCore._Menu_core.CurPackageName);

		SaveInPlayerPrefs savescript = new SaveInPlayerPrefs();

		savescript.Dictin_PlayerPrefsAdd();

		savescript.ButtonStarsActivate();

	}

	/// <summary>
	/// Replaces underscores with spaces. "Pack_Easy_One" becomes "Pack Easy One " with a trailing
	/// space, because every word is followed by a space.
	/// </summary>
	public string PuckChangeName(string nameText) {

		string[] Words = nameText.Split('_');

		string packName = string.Empty;

		foreach (string word in Words) {

			packName += word + " ";

		}

		return packName;

	}

	public void AddDictinary()
	{

		// Clearing first is required because Add throws on a key that already exists, and OnEnable
		// runs on every reopen.
		Dictin_Button.Clear();

		// Buttons are numbered from 1 across all parents in list order. With two parents of 20
		// buttons each, the second parent's buttons get 21 to 40.
		int lastButton = 1;

		//Добавляем и сразу связываем с массивом кнопок уровней
		foreach (ParentButtons myParentButt in parentButtons) {

			foreach (LvlButton button in myParentButt.ListMyButtons) {

				ButtonClass butClass = new ButtonClass ();
				butClass.lvlBut = button;
				butClass.img = button.im_Script;
				butClass.ListActiveStars = button.ListStarsActive;
				Dictin_Button.Add (lastButton.ToString (), butClass);
				button.text.text = lastButton.ToString();
				button.ButtonNumber = lastButton;
				lastButton++;

			}
		}

	}

	/// <summary>
	/// Loads a Resources text asset named after the pack and keeps one level string per line, in
	/// file order. Lines may end in "\r\n" or a bare "\n". Empty lines are dropped.
	/// </summary>
	public void SortLevels(string PackName)
	{

		test._test.LevelList5x5.Clear();

		TextAsset txt = Resources.Load(PackName) as TextAsset;

		string[] txtMassive = txt.text.Split(new string[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

		foreach (string level in txtMassive)
		{
			test._test.LevelList5x5.Add(level);	
		}

	}

	public void SlideLevels(int _forSideMove)
    {

		// Ignores the swipe while MenuCore reports its cooldown.
		if(MenuCore._Menu_core.CoolDown()==true)
		{
			return;
		}

		// The start position is captured before the animation so the curve offsets are applied
		// from a fixed point.
		StartRawImagePosition = myRawImageTr.localPosition;

		// A direction of 1 uses the left curve; any other value uses the right curve.
		if (_forSideMove == 1) {
			
			curPath = PathPositionLeft;
			
		} else {
			
			curPath = PathPositionRight;
			
		}

		counterConroller += _forSideMove;

		// Example: on page 3, a +1 swipe gives 4. It is not animated and is clamped back to 3. On
		// page 0, a -1 swipe gives -1, snaps the image x to 1079, and resets the counter to 0.
		if (counterConroller > -1 && counterConroller<4) {
			
			MoveLevels ();
			
		}
		
		if (counterConroller < 0) {
			
			myRawImageTr.localPosition = new Vector3 (1079, StartRawImagePosition.y, StartRawImagePosition.z);
			
			counterConroller = 0;
			
		}
		
		if (counterConroller > 3) {
			
			counterConroller=3;
			
		}
		
		ActiveImage ();


	}

	public void MoveLevels() 
	{

		StartCoroutine ("levelsAnim");

	}

	private IEnumerator levelsAnim() 
	{

		float curTime = 0;

		while(curTime < MaxTimer) {

			// The curve gives an x offset from the start position for the elapsed time.
			Vector3 myPosition = new Vector3(StartRawImagePosition.x + curPath.Evaluate(curTime), StartRawImagePosition.y, StartRawImagePosition.z);

			myRawImageTr.localPosition = myPosition;

			// Time advances by the frame's deltaTime, not by the requested 0.01 seconds, so the
			// loop tracks real frame time.
			yield return new WaitForSeconds(0.01f); curTime+=Time.deltaTime;
		}

		// Sets the curve's end value at MaxTimer, so the last frame step cannot leave the page
		// short of its target.
		myRawImageTr.localPosition = new Vector3(StartRawImagePosition.x + curPath.Evaluate(MaxTimer), StartRawImagePosition.y, StartRawImagePosition.z);

	}

	public void ActiveImage() 
	{

		foreach (GameObject g in ListActiveImage) {
			g.SetActive(false);
		}

		// ListActiveImage needs an entry for each page index, 0 to 3.
		GameObject currentImage = ListActiveImage [counterConroller];
		currentImage.SetActive (true);

	}

}

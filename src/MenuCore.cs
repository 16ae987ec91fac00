/*
 * Drives the menu screens, level navigation, progress display, settings, unlocks and store actions
 * from one scene-wide MonoBehaviour that other scripts reach through the static _Menu_core. Menu
 * changes fire Animator triggers and record the screen in curActiveMenu, which the Escape key uses
 * to step back. Progress is read from the blocks of test._test, turned into a clamped percent, and
 * shown as a counting label and as star images filled by coroutines. Unlocked themes and packs
 * live in PlayerPrefs as comma-separated 0/1 strings, read by the LoadLocked methods and written
 * by the Set methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MenuCore : MonoBehaviour 
{
	/// <summary>
	/// Static, so all instances share it; each Open method sets it and SwitchMenuAnim reads it to
	/// pick the back target.
	/// </summary>
	public static ActivateMenu curActiveMenu;

	public GameObject go_NextLvlPanel;
	public Dictionary<string,StarsParametr> Dictin_StarsParametrs = new Dictionary<string, StarsParametr>();
	public List<StarsParametr> ListStartsParam = new List<StarsParametr>();
	public int curLvlNumber;
	public List<Mesh> ListMestThem = new List<Mesh>();
	public List<Sprite> ListEffectPoints = new List<Sprite>();

	public ThemeList Themes;
	public List<ThemesButton> ListScriptsThemes = new List<ThemesButton>();
	public List<PackButtons> ListScriptsPacks = new List<PackButtons>();

	public AnimationCurve ResrartLevelRotation;
	public RectTransform RestartButtonTr;

	public Sprite Button_Not_Complete;
	public Sprite ButtonComplete;

	public List<GameObject> ListSoundOnOff = new List<GameObject>();
	public List<AudioSource> ListAudioSourse = new List<AudioSource>();
	public List<GameObject> ListLabeleOnOff = new List<GameObject>();
	public List<Image> ListStarsImage = new List<Image>();
	public List<GameObject> PackBanners = new List<GameObject>();
	public List<Text> ListPackCountLevels = new List<Text>();

	public Dictionary<string,LevelParametrs> Dictin_PlayerPrefsParam = new Dictionary<string, LevelParametrs>();
	public List<string> ListPackLevelComplete = new List<string>();
	public List <GameObject> ListPack = new List<GameObject> ();

	public string CurPackageName;
	public Text percentText;
	public Text CurStarsInPackаge;
	public Text SettingsThemeName;

	/// <summary>
	/// Value currently shown on percentText, stepped by the percentAdd and percentTakeAway
	/// coroutines.
	/// </summary>
	private int percentCounter;

	public Audio _audio = new Audio();
	public Animator MainMenu;

	/// <summary>
	/// True when a click may pass; CoolDown clears it for 0.7 seconds.
	/// </summary>
	private bool WaitForNextClick  = true;
	public int winGamePercent;

	public WinGameScript wingameScript;
	/// <summary>
	/// Counts down calls to FullsScreenADS; an interstitial is shown only when it equals 2.
	/// </summary>
	private int ADSCounter = 2;

	public string game1BundleID = "com.examplestudio.ZigZagPortal"; // replace with your package
	public string game2BundleID = "com.examplestudio.BlockPuzzle"; // replace with your package

	public enum ActivateMenu 
	{ 
		StartMenu , 
		SettingsMenu , 
		ThemeMenu,
		PackMenu,
		LevelMenu,
		GamePlayMenu
	};

	public static MenuCore _Menu_core = null;

	void Awake()
	{
		_Menu_core = this;

		GoogleBillingManager.init();
	}

	void Start () 
	{
		// Order matters: the theme color lists are built before LoadThemes indexes them, and then
		// the saved sound and label toggles are restored.
		Themes.AddColorList ();
		LoadThemes ();
		GetPlayerPrefs ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			SwitchMenuAnim ();
		}
	}

	public void SwitchMenuAnim()
	{
		// Back navigation: the settings and pack menus return to main, themes to settings, levels
		// to packs, gameplay to levels, and main quits the app.
		switch (curActiveMenu) 
		{

		case ActivateMenu.StartMenu:
			Application.Quit ();
			break;
		
		case ActivateMenu.SettingsMenu:
			OpentMainMenu ();
			break;
		
		case ActivateMenu.ThemeMenu:
			OpenSettingsMenu ();
			break;
		
		case ActivateMenu.PackMenu:
			OpentMainMenu ();
			break;
		
		case ActivateMenu.LevelMenu:
			OpenPacksMenu ();
			break;

		case ActivateMenu.GamePlayMenu:
			BackFromeGamePlay ();
			break;
		}
	}

	public int LoadLockedThems(int curNumberThem)
	{
		// One flag per theme, comma separated; the default unlocks only theme 0. Example:
		// "1,0,1,0,0" with curNumberThem 2 gives 1. The index must be below the entry count, and
		// each entry must parse as an int.
		string insider = PlayerPrefs.GetString ("LockedThems", "1,0,0,0,0");
		string[] values = insider.Split(',');
		int res = int.Parse(values[curNumberThem]);

		return res;
	}

	public int LoadLockedPacks(int curNumberPack)
	{
		// Same format as themes, with one flag per purchasable pack and all of them locked by
		// default.
		string insider = PlayerPrefs.GetString ("LockedPacks", "0,0,0");
		string[] values = insider.Split(',');
		int res = int.Parse(values[curNumberPack]);

		return res;
	}

	public void LoadThemes()
	{
		// The saved index selects the matching entry in every per-theme list: names, meshes,
		// colors, textures, effect sprites and buttons.
		int curThemesNumber = PlayerPrefs.GetInt ("Themes", 0);
		SettingsThemeName.text = ListScriptsThemes [curThemesNumber].myName;
		foreach (GameObject curpoint in test._test.class_changeColorPoints.ListPrefabsColorPoints)
		{
			curpoint.GetComponent<MeshFilter> ().mesh = ListMestThem [curThemesNumber];
		}

		test._test.ListColorLines = Themes.ListColorsForTheme[curThemesNumber].ColorThemes;

		List<Texture2D> curList = Themes.ListColorsForTheme[curThemesNumber].Texture2DThemes;
		foreach (SpriteRenderer curEffPoint in test._test.class_changeColorPoints.ListPointEffects) 
		{
			curEffPoint.sprite = ListEffectPoints [curThemesNumber];
		}
		int c = 0;
		// Textures are assigned by position, so ListMaterials[c] gets entry c of the theme's
		// texture list, which needs at least as many entries as there are materials.
		foreach (Material curMaterial in test._test.class_changeColorPoints.ListMaterials)
		{
			curMaterial.mainTexture = curList [c];
			c++;
		}
		// Every selection marker is cleared before the chosen one is lit, so only one theme shows
		// as selected.
		foreach (ThemesButton curThemBut in ListScriptsThemes) 
		{
			if (curThemBut.SelectedThem.activeSelf)
			{
				curThemBut.SelectedThem.SetActive (false);
			}
		}
		ListScriptsThemes [curThemesNumber].SelectedThem.SetActive (true);
	}

	public void PacksLevelsCompleate()
	{
		int curCounter = 0;
		foreach (GameObject CurPack in ListPack)
		{
			// ListPackCountLevels is read in step with ListPack, so the two lists must share their
			// order.
			Text curText = ListPackCountLevels [curCounter];
			string curPackName = CurPack.name;
			// A pack's progress is stored under its GameObject name as colon-separated entries,
			// and the count of non-empty entries is shown out of 120. Example: "1:2:5:" gives
			// 3/120; a missing key gives 0/120.
			string curPrefsString = PlayerPrefs.GetString (curPackName);
			string[] coutner = curPrefsString.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			curText.text = coutner.Length.ToString () + "/120";
			curCounter++;
		}
	}

	public void ChangeTheme(int number)
	{
		// A false result from ImLocked starts the purchase flow; otherwise the theme index is
		// saved and applied at once.
		bool curLockedBtn = ListScriptsThemes [number].ImLocked ();
		if (!curLockedBtn)
		{
			SwitchThemePurchase (number);
		} 
		else
		{
			PlayerPrefs.SetInt ("Themes", number);
			LoadThemes ();
		}
	}

	public void LastThemesChoes()
	{
		// Shows the first ListSoundOnOff object when the saved "LastThems" value is 1 (the
		// default) and the second otherwise; nothing is written back.
		int lastThems = PlayerPrefs.GetInt ("LastThems", 1);
		if (lastThems == 1)
		{
			ListSoundOnOff [0].SetActive (true);
			ListSoundOnOff [1].SetActive (false);
		}
		else
		{
			ListSoundOnOff [1].SetActive (true);
			ListSoundOnOff [0].SetActive (false);
		}
	}

	public bool ConditionForNextLeve(int _nextLevelNumber)
	{
		// Returns true to block the move. Each threshold (31, 61, 91) stays blocked while its
		// ListNeedMoreStars object is active. Example: target 45 checks only entry 0; target 95
		// checks entries 0, 1 and 2.
		if(_nextLevelNumber >= 31)
		{
			if(ChangeLevel.changeLeveL.ListNeedMoreStars[0].activeSelf)
			{
				return true;
			}
		}
		if(_nextLevelNumber >= 61)
		{
			if(ChangeLevel.changeLeveL.ListNeedMoreStars[1].activeSelf)
			{
				return true;
			}
		}
		if(_nextLevelNumber >= 91)
		{
			if(ChangeLevel.changeLeveL.ListNeedMoreStars[2].activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	public bool CoolDown()
	{
		// The first click passes and starts a 0.7 second window; calls inside that window return
		// true, which callers treat as blocked. ResetWhaitForNextClick is invoked by name, so
		// renaming it breaks the timer.
		if (WaitForNextClick)
		{
			WaitForNextClick = false;
			Invoke ("ResetWhaitForNextClick", 0.7f);
			return false;
		}
		return true;
	}

	public void ResetWhaitForNextClick()
	{
		WaitForNextClick = true;
	}
	public void FINDERcountALLSTARS()
	{
		// Builds a fresh save reader to total the player's stars, then hides each lock window
		// whose MaxCountStars has been reached; nothing here shows a window again.
		SaveInPlayerPrefs _saveInPlayerPref = new SaveInPlayerPrefs();
		_saveInPlayerPref.Dictin_PlayerPrefsAdd();
		int curSTars = _saveInPlayerPref.FindCurStars();
		foreach(ParamLockedMoreStars curLevel in ChangeLevel.changeLeveL.LockedLevelsImg)
		{
			if (curSTars >= curLevel.MaxCountStars)
			{
				curLevel.CurLockedWindow.SetActive (false);
			}
		}
	}
	public void AroowButtonChangeLevel(int _forNextLevel)
	{
		// Example: curLvlNumber 30 and _forNextLevel 1 give 31, which is blocked while the first
		// star gate is active.
		int CheckNextLevelYesNO = curLvlNumber + _forNextLevel;
		// Star locks are refreshed before the checks, so a gate that was just earned no longer
		// blocks; this runs even on clicks the cooldown rejects.
		FINDERcountALLSTARS ();
		if(CoolDown())
		{
			return;
		}
		if (ConditionForNextLeve (CheckNextLevelYesNO))
		{
			return;
		}
		// Keeps the target between 1 and the number of 5x5 levels before Platform animates the
		// move.
		if (CheckNextLevelYesNO < 1 || CheckNextLevelYesNO > test._test.LevelList5x5.Count)
		{
			return;
		}
		Platform.platform.MovePlatformAnim(_forNextLevel);
	}
	public void RestartLevel()
	{
		_audio.ButtonsRotateSound ();
		// The button spin runs alongside as a coroutine while the current zones are removed and
		// the same level number is instantiated again.
		StartCoroutine ("restartButtonAnim");
		test._test.RemoveZones(false);
		test._test._levelInts.LvlNumber = curLvlNumber;
		test._test._levelInts._lvlInstantiate (false);
	}

	private IEnumerator restartButtonAnim()
	{
		float MaxTimer = 0.4f;
		Vector3 StartTr = RestartButtonTr.localEulerAngles;
		float curTime = 0;
		while (curTime < MaxTimer) 
		{
			// The curve is sampled at the elapsed seconds, so its keys from 0 to 0.4 give the
			// added z rotation; the start angle is restored at the end.
			Vector3 curTr = new Vector3 (StartTr.x, StartTr.y ,StartTr.z + 
				ResrartLevelRotation.Evaluate (curTime));
			RestartButtonTr.localEulerAngles = curTr;
			yield return new WaitForSeconds (0.01f);
			curTime += Time.deltaTime;
		}
		RestartButtonTr.localEulerAngles = StartTr;
	}
	public int FindPercentComplete()
	{
		int CounterForPercent = 0;
		foreach (KeyValuePair<string,Block> Script_KVP in test._test.Dictin_Blocks)
		{
			Block ScrtiptBlock = Script_KVP.Value;
			if (ScrtiptBlock.bool_ImReady) 
			{
				CounterForPercent++;
			}
		}
		// Integer math; Dictin_Blocks must not be empty because its count is the divisor. Anything
		// above 89 becomes 100, so a nearly solved board shows full. Example: 17 of 20 ready gives
		// 85, while 18 of 20 gives 90 and is shown as 100.
		CounterForPercent = (CounterForPercent * 100) / test._test.Dictin_Blocks.Count;
		if (CounterForPercent > 89) 
		{
			CounterForPercent = 100;
		}
		if (CounterForPercent > 100) 
		{
			CounterForPercent = 100;
		}
		if (CounterForPercent <= 0) 
		{
			CounterForPercent = 0;
		}
		return CounterForPercent;
	}

	public void StarsAnimPointUp()
	{
		// The same percent drives both the counting label and the star fills.
		int CurPrecentForImage = FindPercentComplete ();
		PercentTextChange (CurPrecentForImage);
		StarsImageChange (CurPrecentForImage);
	}

	public void StarsImageChange(float _percent)
	{
		// Rebuilt on each call and read by index from the StarsAdd and StarsTackeAway coroutines,
		// so entry i pairs with star image i.
		ListStartsParam.Clear ();
		int CountForIteration = ListStarsImage.Count;
		for (int CounterForList = 0; CounterForList < CountForIteration; CounterForList++) 
		{
			Image curStarImage = ListStarsImage [CounterForList];
			StarsParametr Param = new StarsParametr ();
			// Each star covers a 33 point band. Example at 50 percent: star 0 gets 50/33, clamped
			// to 1; star 1 gets 17/33, about 0.52; star 2 gets a negative value, clamped to 0.
			float curPercent = (_percent - 33 * (CounterForList));
			curPercent = (curPercent / 33);
			if (curPercent < 0)
			{
				curPercent = 0;
			}
			if (curPercent > 1) 
			{
				curPercent = 1;
			}
			Param._curImg = curStarImage;
			Param.completeSize = curPercent;
			ListStartsParam.Add (Param);
			// Whether the fill grows or shrinks depends on the current fill; the coroutine is
			// started by name with the star index.
			if (curStarImage.fillAmount < curPercent) 
			{
				StartCoroutine ("StarsAdd", CounterForList);
			} 
			else 
			{
				StartCoroutine ("StarsTackeAway", CounterForList);
			}
		}
	}

	private IEnumerator StarsAdd(int ListNumber)
	{
		StarsParametr stParam = ListStartsParam [ListNumber];
		float CurSize = stParam._curImg.fillAmount;
		// Raises the fill by 0.05 every 0.02 seconds; the last value written is the last step not
		// above completeSize, so the fill can stop up to 0.05 short of it.
		while (CurSize <= stParam.completeSize) 
		{
			stParam._curImg.fillAmount = CurSize;
			yield return new WaitForSeconds (0.02f);
			CurSize += 0.05f;
		}
	}

	private IEnumerator StarsTackeAway(int ListNumber)
	{
		StarsParametr stParam = ListStartsParam [ListNumber];
		float CurSize = stParam._curImg.fillAmount;
		// Mirrors StarsAdd downward, and a final fill below 0.1 is snapped to 0 so an emptied star
		// shows no sliver.
		while (CurSize >= stParam.completeSize) 
		{
			stParam._curImg.fillAmount = CurSize;
			yield return new WaitForSeconds (0.02f);
			CurSize -= 0.05f;
		}
		if (stParam._curImg.fillAmount < 0.1f) 
		{
			stParam._curImg.fillAmount = 0;
		}
	}

	public int ResetPercentForNewLevel()
	{
		percentCounter = 0;
		return percentCounter;
	}
	public void PercentTextChange(int percent)
	{
		// The label must begin with an integer before '%', because the current value is parsed
		// back from the text. Example: label "40%" and percent 75 start percentAdd with 35 steps.
		var percentStr = percentText.text.Split ('%');
		int currentPercent = Int32.Parse (percentStr [0]);
		percentCounter = currentPercent;
		int Buffer = 0;
		if (currentPercent < percent) 
		{
			Buffer = percent - currentPercent;
			StartCoroutine ("percentAdd", Buffer);
		} 
		else 
		{
			Buffer = currentPercent - percent;
			StartCoroutine ("percentTakeAway", Buffer);
		}
	}

	private IEnumerator percentAdd(int _maxIterations)
	{
		// The target is kept in winGamePercent for sharing. Counting stops early at 100, and the
		// label is then set straight to the target.
		int finishPercent = _maxIterations + percentCounter;
		winGamePercent = finishPercent;
		for (int IterationsCounter = 0; IterationsCounter < _maxIterations; IterationsCounter++) 
		{
			percentCounter++;
			percentText.text = percentCounter.ToString () + "%";
			if (percentCounter == 100) 
			{
				break;
			}
			yield return new WaitForSeconds (0.01f);
		}
		percentText.text = finishPercent.ToString () + "%";
	}

	private IEnumerator percentTakeAway(int _maxIterations)
	{
		for (int IterationsCounter = 0; IterationsCounter < _maxIterations; IterationsCounter++) 
		{
			percentCounter--;
			percentText.text = percentCounter.ToString () + "%";
			yield return new WaitForSeconds (0.02f);
		}
	}

	public void SoundOnOff ()
	{
		// The toggle state is whichever ListSoundOnOff object is active. When entry 0 is active,
		// every listed AudioSource is disabled, entry 1 is shown and 1 is saved; otherwise the
		// reverse happens and 0 is saved.
		if (ListSoundOnOff [0].activeSelf) 
		{
			foreach (AudioSource curAudio in ListAudioSourse) 
			{
				curAudio.enabled = false;
			}

			ListSoundOnOff [1].SetActive (true);
			ListSoundOnOff [0].SetActive (false);

			PlayerPrefs.SetInt ("SoundOnOff", 1);
		} 
		else 
		{
			foreach (AudioSource curAudio in ListAudioSourse) 
			{
				curAudio.enabled = true;
			}

			ListSoundOnOff [0].SetActive (true);
			ListSoundOnOff [1].SetActive (false);

			PlayerPrefs.SetInt ("SoundOnOff", 0);
		}
	}

	public void LabelsOnOff()
	{
		// Same toggle pattern as SoundOnOff, saving 1 when entry 1 becomes active.
		if (ListLabeleOnOff [0].activeSelf) 
		{
			ListLabeleOnOff [1].SetActive (true);
			ListLabeleOnOff [0].SetActive (false);

			PlayerPrefs.SetInt ("LableOnOff", 1);
		}
		else
		{
			ListLabeleOnOff [0].SetActive (true);
			ListLabeleOnOff [1].SetActive (false);

			PlayerPrefs.SetInt ("LableOnOff", 0);
		}
	}

	public void GetPlayerPrefs()
	{
		GetPlayerPrefsSound ();
		GetPlayerPrefsLable ();
	}
	public void GetPlayerPrefsSound()
	{
		// Sets the toggle opposite to the saved state, then calls SoundOnOff to flip it back,
		// which also applies the setting to the audio sources. Example: saved 1 shows entry 0,
		// then SoundOnOff disables audio and saves 1 again.
		int curSoundChoice = PlayerPrefs.GetInt ("SoundOnOff", 0);
		if (curSoundChoice == 1)
		{
			ListSoundOnOff [0].SetActive (true);
			ListSoundOnOff [1].SetActive (false);
		}
		else
		{
			ListSoundOnOff [1].SetActive (true);
			ListSoundOnOff [0].SetActive (false);
		}
		SoundOnOff ();
	}
	public void GetPlayerPrefsLable()
	{
		// Same restore-by-flip as the sound setting; labels default to 1, so a first run ends with
		// entry 1 active.
		int curLabelChoice = PlayerPrefs.GetInt ("LableOnOff", 1);
		if (curLabelChoice == 1)
		{
			ListLabeleOnOff [0].SetActive (true);
			ListLabeleOnOff [1].SetActive (false);
		}
		else
		{
			ListLabeleOnOff [1].SetActive (true);
			ListLabeleOnOff [0].SetActive (false);
		}
		LabelsOnOff ();
	}

	//  MenuAnims

	public void OpentMainMenu ()
	{
		// Each Open method fires its Animator trigger and records the screen for back navigation,
		// so trigger names must match the Animator controller.
		MainMenu.SetTrigger ("startMainMenu_Trigger");
		curActiveMenu = ActivateMenu.StartMenu;
	}
	public void OpenSettingsMenu ()
	{
		MainMenu.SetTrigger ("settingsButton_Trigger");
		curActiveMenu = ActivateMenu.SettingsMenu;
	}
	public void OpenThemesMenu ()
	{
		MainMenu.SetTrigger ("themes_trigger");
		curActiveMenu = ActivateMenu.ThemeMenu;
	}
	public void OpenPacksMenu() 
	{
		MainMenu.SetTrigger ("playButton_Trigger");
		// Refreshes the level counters each time the pack menu opens.
		PacksLevelsCompleate ();
		curActiveMenu = ActivateMenu.PackMenu;
	}
	public void OpenLevelsMenu()
	{
		MainMenu.SetTrigger ("packButton_Trigger");
		curActiveMenu = ActivateMenu.LevelMenu;
	}
	public void OpenGamePlay ()
	{
		MainMenu.SetTrigger ("startedGamePlay_Trigger");
		curActiveMenu = ActivateMenu.GamePlayMenu;

	}
	public void BackFromeGamePlay()
	{
		MainMenu.SetTrigger ("packButton_Trigger");
		// Clears the zones with true, where RestartLevel passes false, and hides the win window
		// before returning to the level menu.
		test._test.RemoveZones(true);
		wingameScript.CurWindowTr.gameObject.SetActive (false);
		curActiveMenu = ActivateMenu.LevelMenu;
	}

	public void ChangePackLevels(int MyNumber)
	{
		foreach (GameObject CurBann in PackBanners) 
		{
			if (CurBann.activeSelf) 
			{
				CurBann.SetActive (false);
			}
		}
		// Packs from index 5 up are purchasable and map to ListScriptsPacks starting at 0.
		// Example: MyNumber 6 checks ListScriptsPacks[1], and if ImLocked returns false it buys
		// the second bonus pack and stops.
		int curNumber = MyNumber - 5;
		if (curNumber >= 0) 
		{
			bool curLockedBtn = ListScriptsPacks [curNumber].ImLocked ();
			if (!curLockedBtn) 
			{
				SwitchPackPurchase (curNumber);
				return;
			}
		}
		// Packs 3 and 4 are tied to the two companion apps, so their promo banners are refreshed
		// before opening.
		switch (MyNumber) 
		{
		case 3: ZigZagBannerLocked ();
			break;
		case 4: BlockPazzleBannerLocked ();
			break;
		}

		GameObject CurPack = ListPack [MyNumber];
		CurPackageName = CurPack.name;
		OpenLevelsMenu ();
	}

	void OnApplicationFocus(bool focusStatus)
	{
		// When the app regains focus, for example after the store or a purchase dialog, the
		// install checks and the theme and pack button states are reloaded.
		if (focusStatus == true)
		{
			
			InstalPackLocked ();
			foreach (ThemesButton CurTHBtn in _Menu_core.ListScriptsThemes)
			{
				CurTHBtn.LoadInformation ();
			}
			foreach (PackButtons CurPackBtn in _Menu_core.ListScriptsPacks)
			{
				CurPackBtn.LoadInformation ();
			}
		}
	}
	public void InstalPackLocked()
	{
		// Each installed companion app hides its promo banner and saves a flag, so the banner
		// stays hidden.
		if (IsAppInstalled (game1BundleID)) 
		{
			PackBanners [0].SetActive (false);
			PlayerPrefs.SetInt ("Banner1", 1);
		} 
		if (IsAppInstalled (game2BundleID)) 
		{
			PackBanners [1].SetActive (false);
			PlayerPrefs.SetInt ("Banner2", 1);
		}
	}

	public void ZigZagBannerLocked()
	{
		// When the flag is already saved, the method returns without changing the banner.
		// Otherwise the banner is hidden and the flag saved if the app is installed, or the banner
		// is shown if it is not.
		int BannerLocked1 = PlayerPrefs.GetInt ("Banner1", 0);
		if (BannerLocked1 == 1)
		{
			return;
		}
		if (IsAppInstalled (game1BundleID)) 
		{
			PackBanners [0].SetActive (false);
			PlayerPrefs.SetInt ("Banner1", 1);
		} 
		else 
		{
			PackBanners [0].SetActive (true);
		}
	}

	public void BlockPazzleBannerLocked()
	{
		// Unlike ZigZagBannerLocked, a saved flag also hides the banner before returning.
		int BannerLocked1 = PlayerPrefs.GetInt ("Banner2", 0);
		if (BannerLocked1 == 1)
		{
			PackBanners [1].SetActive (false);
			return;
		}
		if (IsAppInstalled (game2BundleID)) 
		{
			PackBanners [1].SetActive (false);
			PlayerPrefs.SetInt ("Banner2", 1);
		} 
		else 
		{
			PackBanners [1].SetActive (true);
		}
	}

	public void ReflexPackLink()
	{
		Application.OpenURL( "market://details?id=" + "com.examplestudio.ZigZagPortal");
	}

	public void LightPackLink()
	{
		Application.OpenURL ("market://details?id=" + "com.examplestudio.BlockPuzzle");
	}

	private bool IsAppInstalled(string bundleID){
		// Asks the Android PackageManager for a launch intent through the current Unity activity;
		// a null result or any exception counts as not installed.
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent=null;
		try{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);
		}catch(Exception){
		}
		if(launchIntent == null)
			return false;
		else
			return true;
	}
	// Biling

	public void SwitchThemePurchase(int switcherCount)
	{
		// Theme 0 is free and needs no purchase; 1 to 4 buy the matching theme product, and other
		// values do nothing.
		switch (switcherCount)
		{
		case 0:  return;
		case 1: GoogleBillingManager.purchase ("cyber_circle_theme");
			break;
		case 2: GoogleBillingManager.purchase ("hexagon_theme");
			break;
		case 3: GoogleBillingManager.purchase ("glamour_theme");
			break;
		case 4: GoogleBillingManager.purchase ("vintage_theme");
			break;
		}
	}

	public void SwitchPackPurchase(int switcherCount)
	{
		// Buys the product for purchasable pack 0, 1 or 2; other values do nothing.
		switch (switcherCount)
		{
		case 0: GoogleBillingManager.purchase ("bonus_pack_1");
			break;
		case 1: GoogleBillingManager.purchase ("bonus_pack_2");
			break;
		case 2: GoogleBillingManager.purchase ("bonus_pack_3");
			break;
		}
	}

	public void PurchaseAllPacks()
	{
		GoogleBillingManager.purchase ("buy_all_packs");
	}

	public void PurchaseAllThemes()
	{
		GoogleBillingManager.purchase ("buy_all_themes");
	}

	 public void RemoveAds()
	{
		GoogleBillingManager.purchase ("remove_ad");
	}

	public void SetThems(int curNumer)
	{
		string insider = PlayerPrefs.GetString ("LockedThems", "1,0,0,0,0");
		// Sets one flag to "1" and rejoins the entries with commas, with no trailing comma.
		// Example: "1,0,0,0,0" with curNumer 2 becomes "1,0,1,0,0".
		string[] values = insider.Split(',');
		values [curNumer] = "1";
		int count = 1;
		string result = string.Empty;
		foreach (string curSTR in values)
		{
			if (count == values.Length)
			{
				result += curSTR;
			} 
			else
			{
				result += curSTR + ",";
			}
			count++;
		}
		PlayerPrefs.SetString ("LockedThems", result);
	}

	public void SetPacks(int curNumer)
	{
		string insider = PlayerPrefs.GetString ("LockedPacks", "0,0,0");
		// Same rewrite as SetThems on the pack flags; "0,0,0" with curNumer 0 becomes "1,0,0".
		string[] values = insider.Split(',');
		values [curNumer] = "1";
		int count = 1;
		string result = string.Empty;
		foreach (string curSTR in values)
		{
			if (count == values.Length)
			{
				result += curSTR;
			} 
			else
			{
				result += curSTR + ",";
			}
			count++;
		}
		PlayerPrefs.SetString ("LockedPacks", result);
	}

	public void FullsScreenADS()
	{
		// Shows an interstitial on every second call. Starting at 2, the first call shows and
		// drops to 1, and the second drops to 0; Random.Range(2, 3) with ints always returns 2,
		// which restarts the cycle.
		if (ADSCounter == 2) 
		{
			GoogleAdMobManager.GetInstance ().ShowInterstitialAd ();
			ADSCounter--;
		} else 
		{
			ADSCounter--;
		}
		if (ADSCounter <= 0)
		{
			ADSCounter = UnityEngine.Random.Range (2, 3);
		}
	}
	public void ShareProgressLevelComplete()
	{
		// The second argument carries invitation text rather than an image name; winGamePercent
		// comes from the last percentAdd run.
		string text = "I have completed " + curLvlNumber +" level with " + winGamePercent.ToString () + "%";
		string imageName = "Lets play with me ! https://play.google.com/store/apps/details?id=com.examplestudio.FlowDots";
		AndroidSocialGate.StartShareIntent(text,imageName,string.Empty);
	}
	public void ShareCurStarsGet()
	{
		string text = "Oh I had " + CurStarsInPackаge.text + "stars!";
		string imageName = "Lets play with me ! https://play.google.com/store/apps/details?id=com.examplestudio.FlowDots";
		AndroidSocialGate.StartShareIntent(text,imageName,string.Empty);
	}

	public void MoreGamesLink()
	{
		// Opens the store's publisher search through the market URI scheme.
		Application.OpenURL( "market://search?q=pub:" + "Example Studio");
	}

	public void LickeLink()
	{
		Application.OpenURL ("market://details?id=" + "com.examplestudio.CyberDots");
	}
}

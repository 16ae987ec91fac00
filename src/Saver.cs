/*
 * Stores how many stars the player earned on each level of the current package in PlayerPrefs, as
 * one string per package name built from blocks such as "5,3:" (level key, comma, stars, colon).
 * Dictin_PlayerPrefsAdd reads that string into the dictionary shared with MenuCore. LoockForAddNew
 * merges the stars of the level just won and writes the string back. ButtonStarsActivate paints
 * level buttons and lock windows from the dictionary. Loading and merging both call
 * InitializateParametrs themselves, so the package, level and stars are read fresh each time.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Text;
using UnityEngine.UI;

// Save game parameters
public class SaveInPlayerPrefs
{
	/// <summary>
	/// Holds the same dictionary object MenuCore held when this saver was built, so Clear and Add
	/// here change MenuCore's view too.
	/// </summary>
	private Dictionary<string,LevelParametrs> DictinPlayerPrefs = MenuCore._Menu_core.Dictin_PlayerPrefsParam; // Get count complete size player for each lvl number and save for PlayerPrefs
	
	
	private string _CurPackageName;			// Save current package name
	private int winGameCountStars;			// Save Count player's stars in windgame menu
	private int _curLevelNumber;			// Save Cur level number
	
	public void InitializateParametrs()		// Initializate save parameters
	{
		_CurPackageName = MenuCore._Menu_core.CurPackageName;
		winGameCountStars = WinGameCountStars();
		_curLevelNumber = MenuCore._Menu_core.curLvlNumber;
	}
	
	/// <summary>
	/// A star counts only when completeSize reaches 1.0: stars at 1.0, 1.0 and 0.6 give 2. A null
	/// list gives 0.
	/// </summary>
	public int WinGameCountStars()			// Get count stars:(1 or 2 or 3)	
	{
		int countCompleteStars = 0;
		
		if(MenuCore._Menu_core.ListStartsParam == null)
		{
			return 0;
		}
		
		foreach(StarsParametr star in MenuCore._Menu_core.ListStartsParam)
		{
			if(star.completeSize >= 1.0f)
			{
				countCompleteStars++;
			}
		}
		
		return countCompleteStars;
	}
	
	public void Dictin_PlayerPrefsAdd()		// Add values on PlayerPrefs
	{
		InitializateParametrs();
		string playerP = PlayerPrefs.GetString(_CurPackageName);
		// RemoveEmptyEntries drops the empty piece after the trailing colon, so "1,3:2,1:" yields
		// two blocks, and an unsaved package leaves the dictionary empty.
		string[] splitStrPlayerPref = playerP.Split(new char[]{':'},StringSplitOptions.RemoveEmptyEntries);
		DictinPlayerPrefs.Clear();
		foreach(string strBlock in splitStrPlayerPref)
		{
			string[] tempStrPlayerPref = strBlock.Split(new char[]{','});
			string curLvlIndex = tempStrPlayerPref[0];
			// A block with no count after the comma or a non-numeric count throws, and so does a
			// level key repeated in the string, since Add rejects duplicates.
			int countLvlStars = int.Parse(tempStrPlayerPref[1]);
			LevelParametrs param = new LevelParametrs();
			param.curStars = countLvlStars;
			DictinPlayerPrefs.Add(curLvlIndex,param);
		
	}

	}
	
	public void ButtonStarsActivate()	// Activate and deactivate stars in button
	{
		// Every button is reset first because only levels found in the dictionary are repainted
		// below.
		ButtonStarsDisActive();
		int countStars = 0;
		foreach(KeyValuePair<string,LevelParametrs> param in DictinPlayerPrefs)
		{
			LevelParametrs values = param.Value;
			countStars += values.curStars;
			List<GameObject> _starsList = ChangeLevel.changeLeveL.Dictin_Button[param.Key].ListActiveStars;
			for(int n = 0; n < values.curStars; n++)
			{
				Image _img = ChangeLevel.changeLeveL.Dictin_Button[param.Key].img;
				_img.sprite = MenuCore._Menu_core.ButtonComplete;
				_starsList[n].SetActive(true);
			}
		}
		
		MenuCore._Menu_core.CurStarsInPackаge.text = countStars.ToString();
		LockedLevelsImage(countStars);
		
	}
	
	public int FindCurStars()		// In package count all stars
	{
		int countStars = 0;
		foreach(KeyValuePair<string,LevelParametrs> param in DictinPlayerPrefs)
		{
			LevelParametrs values = param.Value;
			countStars += values.curStars;
		}
		return countStars;
	}
	
	public void LockedLevelsImage(int _countStars) // Activate and deactivate image of block images
	{
		foreach(ParamLockedMoreStars obj in ChangeLevel.changeLeveL.LockedLevelsImg)
		{
			// A lock window hides once the package total reaches its threshold; with 7 stars and a
			// threshold of 10 it stays shown and reads "7/10".
			if(_countStars >= obj.MaxCountStars)
			{
				obj.CurLockedWindow.SetActive(false);
			}
			else
			{
				obj.CurLockedWindow.SetActive(true);
				obj.NeedStars.text = _countStars+ "/" + obj.MaxCountStars.ToString();
			}
		}
	}
	
	public void ButtonStarsDisActive() // Button Stars Des active, Do it before ButtonStarsActivate! 
	{
		// Each button must hold at least three star objects, or the index below throws.
		int countStars = 3;
		foreach(KeyValuePair<string,ButtonClass> param in ChangeLevel.changeLeveL.Dictin_Button)
		{
			List<GameObject> _starsList = param.Value.ListActiveStars;
			for(int n = 0; n < countStars; n++)
			{
				Image _img = ChangeLevel.changeLeveL.Dictin_Button[param.Key].img;
				_img.sprite = MenuCore._Menu_core.Button_Not_Complete;
				_starsList[n].SetActive(false);
			}
		}
		
	}
	
	public void LoockForAddNew() // Add or not new parameters for levels in playerpref
	{
		InitializateParametrs();
		if(DictinPlayerPrefs.ContainsKey(_curLevelNumber.ToString()))
		{
			LevelParametrs param = DictinPlayerPrefs[_curLevelNumber.ToString()];
			// Only a better result is saved: a level stored with 2 stars and won again with 1
			// keeps 2 and skips the write.
			if(param.curStars < winGameCountStars)
			{
				param.curStars = winGameCountStars;
				ReSavePlayerPref();
			}
		}
		else
		{
			LevelParametrs param = new LevelParametrs();
			param.curStars = winGameCountStars;
			DictinPlayerPrefs.Add(_curLevelNumber.ToString(),param);
			ReSavePlayerPref();
		}

	}
	
	public void ReSavePlayerPref() // ReSave players parametrs in PlayerPrefs
	{
		string _playerPref = string.Empty;
		foreach(KeyValuePair<string, LevelParametrs> param in DictinPlayerPrefs)
	{
		string _curcountComplete = param.Value.curStars.ToString();
		// Rebuilds the whole package string from the dictionary, ending each entry with a colon to
		// match the split used when loading.
		_playerPref = _playerPref + param.Key + ',' + _curcountComplete+':';	
	}

		PlayerPrefs.DeleteKey(_CurPackageName);
		PlayerPrefs.SetString(_CurPackageName,_playerPref);
}

}

/// <summary>
/// A class, so setting curStars on an entry taken from the dictionary updates it in place without
/// adding it again.
/// </summary>
public class LevelParametrs
{
	public int curStars;
}

// Classes

public class StarsParametr
{
	public Image _curImg;
	public float completeSize;
}

public class ButtonClass
{
	public Image img;
	public LvlButton lvlBut;
	public List<GameObject> ListActiveStars = new List<GameObject>();
}

/*
 * Holds one level's shared state and takes that level down again. Awake stores the instance in the
 * static _test and then calls _levelInts.ColorPointDictionary(). Blocks and colour points are
 * looked up by string key in Dictin_Blocks and Dictin_ColorPoints. RemoveZones walks both of them:
 * it destroys the drawn lines, hides the pieces held in class_changeColorPoints' lists, and either
 * drops the blocks or resets them. It then zeroes the menu's percent text and star fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class test : MonoBehaviour {

	/// <summary>
	/// Null until Awake runs. If several test components exist, the last one to wake is the one
	/// stored here.
	/// </summary>
	public static test _test;

	public List<string> LevelList5x5 = new List<string>();
	public LevelInst _levelInts = new LevelInst();
	public ChangeColorPoints class_changeColorPoints = new ChangeColorPoints();

	public Dictionary<string, Block> Dictin_Blocks = new Dictionary<string, Block>();
	public Dictionary<string, ColorPoint> Dictin_ColorPoints = new Dictionary<string, ColorPoint>();
	public int countColorPointsInLevel;

	public GameObject _platform;
	public Text go_LvlNumber;

	public List<Color> ListColorLines = new List<Color>();
	public List<GameObject> ListLabels = new List<GameObject>();
	public List<GameObject> ListTimedLabels = new List<GameObject>();

	public AnimationCurve
		PathPosition,
		PathScale,
		EffectAlpha,
		EffectScale,
		PathBridgeEffect;

	void Awake() {
		_test = this;
		_levelInts.ColorPointDictionary();
	}

	// Takes the level down before a new one (true: the platform too) or a restart (false: the blocks stay, emptied).
	public void RemoveZones(bool _PlatformToo) {
		LineMacker.line_Macker.MenuIsActive = false;

		foreach (ColorPoint curColorPoint in Dictin_ColorPoints.Values) {
			foreach (bungeeParent curLine in curColorPoint.ListBungParent) {
				// Unity's == treats destroyed objects as null, so lines that are already gone are
				// skipped.
				if (curLine != null) {
					Destroy(curLine.gameObject);
				}
			}
			curColorPoint.ListBungParent.Clear();
			curColorPoint._DictinBlocks.Clear();
		}

		foreach (GameObject curPoint in class_changeColorPoints.ListPrefabsColorPoints) {
			curPoint.SetActive(false);
		}
		foreach (GameObject curBridge in class_changeColorPoints.ListBridge) {
			curBridge.SetActive(false);
		}
		foreach (GameObject curLockedZone in class_changeColorPoints.ListLockedZones) {
			curLockedZone.SetActive(false);
		}

		foreach (GameObject curLabel in ListTimedLabels) {
			Destroy(curLabel);
		}
		ListTimedLabels.Clear();

		if (_PlatformToo) {
			Destroy(_platform);
			Dictin_Blocks.Clear();
		}
		else {
			// On a restart each block keeps its object, but its colour, key, flags and references
			// are cleared. A Descent tag survives the restart; any other tag becomes Untagged.
			foreach (Block curBlock in Dictin_Blocks.Values) {
				curBlock.NumberOfColor = 0;
				curBlock.MyKey = 0;
				curBlock.ImWhitePoint = false;
				curBlock.LockedZone = false;
				curBlock.bool_ImReady = false;
				curBlock.point = null;
				curBlock.PointScript = null;
				curBlock.render = null;
				if (curBlock.block.tag != "Descent") {
					curBlock.block.tag = "Untagged";
				}
			}
		}

		MenuCore._Menu_core.percentText.text = MenuCore._Menu_core.ResetPercentForNewLevel() + "%";
		foreach (Image curStar in MenuCore._Menu_core.ListStarsImage) {
			curStar.fillAmount = 0;
		}
	}
}

/*
 * Starts a level when its button is pressed. It resets the shown completion to 0%, then hands
 * ButtonNumber to test._test._levelInts and builds the level.
 */
using UnityEngine;
using System.Collections.Generic;

public class LvlButton : MonoBehaviour {

	public int ButtonNumber;
	public UnityEngine.UI.Text text;
	public UnityEngine.UI.Image im_Script;
	public LvlButton _lvlBut_Script;

	public List<GameObject> ListStarsActive;

	public void LoadLvl()
	{

		// ButtonNumber starts at 1, so a pack of 10 levels accepts buttons 1 to 10 and ignores
		// higher ones.
		if (ButtonNumber > test._test.LevelList5x5.Count)
			return;

		MenuCore._Menu_core.percentText.text = "0%";

		MenuCore._Menu_core.winGamePercent = 0;

		test._test._levelInts.LvlNumber = ButtonNumber;

		test._test._levelInts._lvlInstantiate (true);


	}

}

/*
 * Groups the level buttons of one page. ChangeLevel numbers them in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParentButtons : MonoBehaviour {

	public List<LvlButton> ListMyButtons;
	
}

/*
 * Holds the data for a locked level group: its window, a star count and a text. It has no logic.
 */
using UnityEngine;

public class ParamLockedMoreStars : MonoBehaviour {

	public GameObject CurLockedWindow;

	public int MaxCountStars;

	public UnityEngine.UI.Text NeedStars;
}

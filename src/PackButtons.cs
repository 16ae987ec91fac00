/*
 * Shows a pack button as locked or open from the pack flags kept by MenuCore, and rechecks them
 * each time the button is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackButtons : MonoBehaviour 
{
	public RectTransform PackTransform;
	public GameObject Price;
	public GameObject LockedImg;
	public GameObject OpenImage;
	public Text CurPackText;
	public int MyNumber;
	private bool imOpened;

	void OnEnable () 
	{
		LoadInformation ();
	}

	public void LoadInformation()
	{
		// Once the pack is opened the state latches, and PlayerPrefs is not read again.
		if (imOpened) 
		{
			return;
		}
		int CurThemesNumber = MenuCore._Menu_core.LoadLockedPacks (MyNumber);
		if (CurThemesNumber == 1) 
		{
			imOpened = true;
			MakeVisualsOpen ();
		}
	}

	public void MakeVisualsOpen()
	{
		Price.SetActive (false);
		LockedImg.SetActive (false);
		OpenImage.SetActive (true);
		PackTransform.localPosition = new Vector3 (-107.75f, 0F , 0);
		PackTransform.sizeDelta = new Vector2 (270, 60);
	}

	/// <summary>
	/// Returns true once the pack is open.
	/// </summary>
	public bool ImLocked()
	{
		return imOpened;
	}
}

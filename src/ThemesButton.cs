/*
 * Shows a theme button as locked or unlocked: on each enable it reads the saved flag for theme
 * MyNumber from MenuCore and, on 1, hides the price and lock and centres the name vertically.
 */
using UnityEngine;

public class ThemesButton : MonoBehaviour {

    public RectTransform ThemName;
    public GameObject Price;
    public GameObject LockedImg;
    public GameObject SelectedThem;

    public int MyNumber;

    private bool imOpened;

    public string myName;


    void OnEnable () {
        LoadInformation(); 
    }
	
    public void LoadInformation() {
        // Once unlocked, later enables skip the lookup.
        if(imOpened) {
            return;
        }
        int tmp_i = MenuCore._Menu_core.LoadLockedThems(MyNumber);       
        if(tmp_i == 1) {
            imOpened = true;
            MakeVisualsOpen();  
        }
    }

    public void MakeVisualsOpen() {
        Price.SetActive(false);
        LockedImg.SetActive(false);
        ThemName.localPosition = new Vector3(ThemName.localPosition.x, 0f, ThemName.localPosition.z); 
    }

    public bool ImLocked () {
        return imOpened;
    }
}

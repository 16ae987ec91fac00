/*
 * Gives a UI element press feedback. Pressing shrinks it to minSize and plays the menu button
 * sound; releasing restores the scale it had on Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSize : MonoBehaviour, IPointerUpHandler, IPointerDownHandler{
	
	RectTransform rTransform;
	
	public float minSize = 0.9f;
	private float normSize = 1f;

	public bool eventAlphaThreshold=true;
	public bool PlaySound = true;
	
	void Awake(){
		
		rTransform= this.GetComponent<RectTransform>();
		
		// Only the x scale is stored, so a restore always makes the scale uniform.
		normSize = rTransform.localScale.x;
		
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		rTransform.localScale = new Vector3(normSize, normSize, normSize);
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		// Scale is set on all three axes, so any non-uniform starting scale is lost here too.
		rTransform.localScale = new Vector3(minSize, minSize, minSize);
		if(PlaySound){
		MenuCore._Menu_core._audio.ButtonsSound();
        }
	}
	
}

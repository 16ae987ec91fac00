/*
 * Shows one string on two TextMesh components, title and shadow, which SetText keeps equal. The
 * static text property looks up a bar in the scene on every access, so it returns empty or ignores
 * writes when no bar exists.
 */
using UnityEngine;

public class SA_StatusBar : MonoBehaviour {

	public TextMesh title;
	public TextMesh shadow;

	public void SetText(string text){
		title.text = text;
		shadow.text = text;
	}


	public static string text{
		get{
			SA_StatusBar bar = FindObjectOfType<SA_StatusBar>();
			if(bar == null){
				return string.Empty;
			} else {
				return bar.title.text;
			}
		}
		set{
			SA_StatusBar bar = FindObjectOfType<SA_StatusBar>();
			if(bar == null){
				return;
			} else {
				bar.SetText(value);
			}
		}
	}
	
}

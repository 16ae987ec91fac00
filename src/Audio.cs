/*
 * Groups the game's sound clips with one AudioSource and plays each clip through a short method of
 * its own. Every method first checks that the source component is enabled, so disabling it
 * silences all of them at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Audio
{
	public AudioSource MainAudioContoller;
	public AudioClip audio_Poin;
	public AudioClip WinGameMenu;
	public AudioClip ButtonRotate;
	public AudioClip LockedError;
	public AudioClip DestroyLine;
	public AudioClip LineFinish;
	public AudioClip ButtonsMain;
	
	public void PointClickSound()
	{
		if(MainAudioContoller.enabled)
		{
			// PlayOneShot layers the clip over any sound already playing, so rapid clicks can
			// overlap.
			MainAudioContoller.PlayOneShot(audio_Poin);
		}
	}
	
	public void WinGameSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(WinGameMenu);
		}
	}
	
	public void ButtonsRotateSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(ButtonRotate);
		}
	}
	public void ButtonsSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(ButtonsMain);
		}
	}
	
	public void LockedErrorSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(LockedError);
		}
	}
	public void DestroyLineSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(DestroyLine);
		}
	}
	public void LineFinishSound()
	{
		if(MainAudioContoller.enabled)
		{
			MainAudioContoller.PlayOneShot(LineFinish);
		}
	}
	
}

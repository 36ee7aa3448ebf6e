/*
 * Plays a sound through the SoundManager when its object is clicked, either one of the preset
 * interface clicks or a named file.
 */
using System;
using UnityEngine;

public class PlaySFX : MonoBehaviour
{
	public enum DefaultSound { none, playDefaultClicSound, playDefaultMenuClicSound, playDefaultCloseClicSound }
	public DefaultSound useDefaultSound = DefaultSound.playDefaultClicSound;
	public string filename = string.Empty;

	// Use this for initialization
	void Start()
	{
	
	}
	
	
	// What we want to play a sound at each click on button
	void OnClick()
	{
		// Click messages can still reach a disabled component, so this check keeps a disabled one
		// silent.
		if(!enabled)
			return;
		
		// A preset overwrites filename. With none, a name without a dot gets the default extension
		// written back, e.g. boom becomes boom plus that extension, so later clicks add nothing
		// more.
		if(useDefaultSound != DefaultSound.none)
		{
			if(useDefaultSound == DefaultSound.playDefaultClicSound)
				filename = Preferences.GUI_DefaultClic;
			else if(useDefaultSound == DefaultSound.playDefaultMenuClicSound)
				filename = Preferences.GUI_DefaultMenuClic;
			else if(useDefaultSound == DefaultSound.playDefaultCloseClicSound)
				filename = Preferences.GUI_DefaultCloseClic;
		} else
		{
			// Complete filename if necessary
			if(filename.Length > 0 && filename.Contains(".") == false)
				filename += Preferences.defaultSoundFileExtension;
		}
		
		if(filename.Length == 0)
			return;
		
		MonoSingleton<SoundManager>.Instance.playSFX(filename);
	}
}

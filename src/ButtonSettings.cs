/*
 * Plays the click sound and asks the main menu to show its settings.
 */
using UnityEngine;

public class ButtonSettings : AlmeVik.ButtonAnimateScale
{
	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		MainMenuScene.instance.ShowSettings(true); 
	}
}

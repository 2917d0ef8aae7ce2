/*
 * Plays the click sound and asks the main menu to hide its settings.
 */
using UnityEngine;

public class ButtonCloseSetting : AlmeVik.ButtonAnimateScale {

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		MainMenuScene.instance.ShowSettings(false);
	}
}

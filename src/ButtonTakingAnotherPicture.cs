/*
 * Plays the click sound and calls Ready on the linked picture button, which brings back the live
 * camera preview.
 */
using UnityEngine;

public class ButtonTakingAnotherPicture : AlmeVik.ButtonAnimateScale {

    public ButtonTakingPicture buttonTakingPicture;

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		buttonTakingPicture.Ready();
	}
}

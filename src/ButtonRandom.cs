/*
 * Plays the click sound and asks MeoController for a random item.
 */
using UnityEngine;

public class ButtonRandom : AlmeVik.ButtonAnimateScale
{
	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
        MeoController.instance.RandomItem();
	}
}

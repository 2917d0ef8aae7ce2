/*
 * Plays the click sound, then calls MeoController.NextItem with ChangeItemScene's currentItem.
 */
using UnityEngine;

public class ButtonNextItem : AlmeVik.ButtonAnimateScale {

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		MeoController.instance.NextItem(ChangeItemScene.instance.currentItem);
	}
}

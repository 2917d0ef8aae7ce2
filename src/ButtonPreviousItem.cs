/*
 * Plays the click sound, then calls MeoController.PreviousItem with ChangeItemScene's currentItem.
 */
using UnityEngine;

public class ButtonPreviousItem : AlmeVik.ButtonAnimateScale {
	
	public override void prepare()
	{
		return;
	}
	
	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		MeoController.instance.PreviousItem(ChangeItemScene.instance.currentItem);
	}
}

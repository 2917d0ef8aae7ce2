/*
 * Plays the click sound, then has SceneHandle animate from current to next; next is passed first.
 */
using UnityEngine;

public class ButtonChangeScene : AlmeVik.ButtonAnimateScale
{
	// PUBLIC ATTRIBUTE
	public AlmeVik.Scene current;
	public AlmeVik.Scene next;

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		SoundController.instance.PlaySFXButtonClick();
		AlmeVik.SceneHandle.instance.Animating(next, current);
	}
}

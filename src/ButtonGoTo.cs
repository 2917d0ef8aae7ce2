/*
 * Opens the loading scene to move from current to next, using the Level loading type.
 */
using UnityEngine;
using AlmeVik;

public class ButtonGoTo : ButtonAnimateScale
{
	// PUBLIC ATTRIBUTE
	public Scene current;
	public Scene next;

	public override void run()
	{
		LoadingScene.instance.ShowLoadingScene(current, next, LoadingType.Level);
	}

	public override void prepare()
	{
		return;
	}
}

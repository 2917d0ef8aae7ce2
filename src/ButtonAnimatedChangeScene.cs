using UnityEngine;

/// <summary>
/// On click, has SceneHandle animate from current to next, passing next as the first argument.
/// </summary>
public class ButtonAnimatedChangeScene : AlmeVik.ButtonAnimated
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
		AlmeVik.SceneHandle.instance.Animating(next,current);
	}
}

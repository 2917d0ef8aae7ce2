/*
 * A one-click button that quits the application; it needs no setup.
 */
using UnityEngine;
using AlmeVik;

public class ButtonExit : ButtonOneClick {

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		Application.Quit();
	}
}

/*
 * Forwards a click to the ad controller, which passes urlnavigate to the Java ads object.
 */
using UnityEngine;

public class ButtonMoreGame : AlmeVik.ButtonAnimateScale {

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		AdController.adcontrol.navigate();
	}
}

/*
 * A picture scene that becomes the static instance after init; loading it prepares the button,
 * turns MeoController's object on and hides the banner.
 */
using UnityEngine;
using AlmeVik;

public class TakePictureScene : Scene {
	public static TakePictureScene instance;
	public ButtonTakingPicture button;
	protected override void initDone () {
		base.initDone ();
		instance = this;
	}

	public override void OnSceneLoaded () {
		button.PreStart();
		MeoController.instance.SetActive(true);

		AdController.adcontrol.hideBanner();
	}

	public override void OnAnimatedInStart () {
	}

	public override void OnAnimatedInEnd () {
		// PreStart runs on load, but Ready waits until the animation in ends.
		button.Ready();
	}

	public override void OnAnimatedOutStart () {
	}

	public override void OnAnimatedOutEnd () {
	}
}

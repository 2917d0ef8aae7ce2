/*
 * A scene that becomes the static instance after init and resets the wardrobe; loading it turns
 * MeoController's object on and shows the banner.
 */
using UnityEngine;
using AlmeVik;

public enum ITEM {
	AO,
	QUAN,
	MU,
	GIAY,
	TUI,
	MAT
}

public class ChangeItemScene : Scene {
	public ITEM currentItem;

	public WardRobeController wardRobe;

	public static ChangeItemScene instance;
	protected override void initDone () {
		base.initDone ();

		instance = this;
		wardRobe.reset();
	}

	public override void OnSceneLoaded () {
		MeoController.instance.SetActive(true);
		AdController.adcontrol.showBanner();
	}

	public override void OnAnimatedInStart () {
	}

	public override void OnAnimatedInEnd () {
	}

	public override void OnAnimatedOutStart () {
		// Stored preferences are written out before the scene leaves, then the banner is hidden.
		PlayerPrefs.Save();
		AdController.adcontrol.hideBanner();
	}

	public override void OnAnimatedOutEnd () {
	}
}

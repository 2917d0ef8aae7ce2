/*
 * Runs the main menu: init registers the static instance and starts music, and each finished
 * animation in shows the banner. Its buttons hand a scene to SceneHandle, slide the setting panel
 * with touch paused, or open exit or settings views with menu colliders off.
 */
using UnityEngine;
using System.Collections;
using AlmeVik;

public class MainMenuScene : Scene {
	public static MainMenuScene instance;
	/// <summary>
	/// Set in initDone and cleared the first time the animation in ends.
	/// </summary>
	private bool start;

	public Scene shopScene;
	public Scene takePictureScene;

	public Transform SettingPanel;
	private Vector3 target;

	public GameObject setting;

	public ExitPanel exitPanel;

	public Collider2D[] cols;

	private bool isSettingOn = false;

	protected override void initDone () {
		base.initDone ();
		instance = this;
		start = true;
		SoundController.instance.PlayBGMusic();
	}

	public override void OnSceneLoaded () {
		MeoController.instance.SetActive(true);
	}

	public override void OnAnimatedInStart () {
	}

	public override void OnAnimatedInEnd () {
		if (start) {
			start = false;
		}
		AdController.adcontrol.showBanner();
	}

	public override void OnAnimatedOutStart () {
	}

	public override void OnAnimatedOutEnd () {
	}

	public void SwitchToShopScene () {
		SceneHandle.instance.Animating (shopScene, this);
	}

	public void SwitchToTakePictureScene () {
		SceneHandle.instance.Animating (takePictureScene, this);
	}

	public void CallSettingPanel(bool enable) {
		if (enable)
			StartCoroutine(SettingPanelMove(true));
		else
			StartCoroutine(SettingPanelMove(false));
	}

	/// <summary>
	/// Touch input is off while the panel glides to target, so taps can't land mid-move.
	/// </summary>
	private IEnumerator SettingPanelMove(bool isMoveIn) {
		TouchHandle.instance.activeMouse(false);

		if (isMoveIn) {
			// Moving in starts off to the left at x -10 and ends at the origin; moving out is the
			// reverse.
			SettingPanel.position = new Vector3(-10, 0, 0);
			target = Vector3.zero;
		}
		else {
			SettingPanel.position = Vector3.zero;
			target = new Vector3(-10, 0, 0);
		}

		while (Vector3.Distance(SettingPanel.position, target) >= 0.05f) {
			// Each frame closes 10×deltaTime of the remaining gap; at 60 fps that is about a
			// sixth, so 10 units become about 8.3.
			SettingPanel.position = Vector3.Lerp(SettingPanel.position, target, 10f * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}
		// Lerp only approaches the target, so once within 0.05 the panel snaps onto it.
		SettingPanel.position = target;
	
		TouchHandle.instance.activeMouse(true);
	}

	/// <summary>
	/// Opens the exit panel, with the menu colliders off until Resume turns them back on.
	/// </summary>
	public override void BackButton () {
		SetCollider(false);
		exitPanel.SetActive(true);
	}

	private int counter;

	public void SetCollider (bool active) {
		counter = 0;
		while (counter < cols.Length) {
			cols[counter].enabled = active;
			counter ++;
		}
	}

	public void ShowSettings(bool active) {
		SetCollider(active?false:true);
		setting.SetActive(active);
		isSettingOn = active;
	}
}

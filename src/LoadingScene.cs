using UnityEngine;
using System.Collections;
using AlmeVik;

public enum LoadingType {
	Level,
	Item
}

public class LoadingScene : Scene {
	public static LoadingScene instance;

	private int timesLeft = 4;
	private float timer;

	public Transform progressBar;

	public Sprite Level;
	public Sprite Item;
	public SpriteRenderer sr;

	/// <summary>
	/// Only the first four calls show the loading screen. After that, the call switches straight to
	/// next, unless next is current.
	/// </summary>
	public void ShowLoadingScene (Scene current, Scene next, LoadingType type) {
		// The cat is hidden only while the loading screen shows.
		if (timesLeft > 0) {
			MeoController.instance.SetActive(false);
			--timesLeft;
			this.next = next;
			SceneHandle.instance.Animating (this, current);

			switch(type) {
			case LoadingType.Level:
				sr.sprite = Level;
				break;
			case LoadingType.Item:
				sr.sprite = Item;
				break;
			}
		}
		else if (next != current)
			SceneHandle.instance.Animating (next, current);
	}
	protected override void initDone () {
		base.initDone ();

		instance = this;
	}

	public override void OnSceneLoaded () {
		// Resets the bar to empty so a repeat visit starts from zero.
		progressBar.localScale = new Vector3(0f, 1f, 1f);

		AdController.adcontrol.hideBanner();
	}

	private IEnumerator CountDown () {
		timer = 0;

		// The bar fills over about 2 seconds. For example, at timer 1.0 the x scale is 0.5. It
		// stops at full.
		while (timer < 2.0f) {
			timer += Time.deltaTime;
			progressBar.localScale = new Vector3(Mathf.Min(timer/2.0f, 1f), 1f, 1f);
			yield return new WaitForEndOfFrame();
		}
		// The popup is requested before moving on to next, once the bar is full.
		AdController.adcontrol.showPopup();
		SceneHandle.instance.Animating (next, this);
	}

	public override void OnAnimatedInStart () {
	}

	public override void OnAnimatedInEnd () {
		StartCoroutine(CountDown());
	}

	public override void OnAnimatedOutStart () {
	}

	public override void OnAnimatedOutEnd () {
	}
}

/*
 * Shows an ad image and opens its link when run; prepare must come before SetAds, which uses the
 * renderer.
 */
using UnityEngine;
using AlmeVik;

public class AdButton : ButtonOneClick {
	private SpriteRenderer sr;
	private string url;

	public void SetAds(Sprite img, string url) {
		sr.sprite = img;
		this.url = url;
	}

	public override void prepare() {
		sr = this.GetComponent<SpriteRenderer>();
	}

	public override void run() {
		Application.OpenURL(url);
	}
}

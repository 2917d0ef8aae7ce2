/*
 * Shows the default webcam feed on myFace's material, stopping and freeing it on destroy.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	private WebCamTexture texture;
	public GameObject myFace;
	void Start () {
		texture = new WebCamTexture();
		myFace.renderer.material.mainTexture = texture;
		texture.Play();
	}

	void OnDestroy () {
		if (texture != null) {
			texture.Stop();
			Destroy(texture);
		}
	}
}

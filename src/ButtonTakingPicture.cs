/*
 * Switches between a live camera preview and a captured still, and saves each capture as a PNG.
 * prepare creates the WebCamTexture shown on background. Ready starts the preview. A click runs
 * CaptureImage, which grabs the whole screen, stops the camera, shows the still on picture and
 * writes the file.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using AlmeVik;

public class ButtonTakingPicture : AlmeVik.ButtonAnimateScale {

    public Renderer background;
    public Renderer picture;
    public GameObject picturePanel;
    
	private WebCamTexture cam;
	private BoxCollider2D boxcol;

   
    public override void prepare()
	{
		cam = new WebCamTexture();
		background.material.mainTexture = cam;
		boxcol = this.GetComponent<BoxCollider2D>();
        path = "/mnt/sdcard//Kitty-Style-";
		sr = this.GetComponent<SpriteRenderer>();
	}
    
    public void PreStart()
    {
        background.enabled = false;
        picture.enabled = false;
        picturePanel.SetActive(false);
    }
    
    public void Ready()
    {
        sr.enabled = true;
		boxcol.enabled = true;
		background.enabled = true;
		cam.Play();
		picture.enabled = false;
        picturePanel.SetActive(false);
        
        MeoController.instance.SetActive(true);
        MeoController.instance.SetInteractAble(true);
    }

    private Texture2D texture;
    private string path;
	public override void run()
	{
        StartCoroutine(CaptureImage());
    }

    IEnumerator CaptureImage()
    {
        SoundController.instance.PlaySFXCaptureImageSound();
		// Hiding this button and turning touch off before the capture keeps the button out of the
		// image and blocks touches until the finally block.
		sr.enabled = false;
		boxcol.enabled = false;
		TouchHandle.instance.activeMouse(false);
        
        if(texture != null)
        {
            picture.material.mainTexture = null;
            // Textures made at runtime are not freed automatically, so the previous still is
            // destroyed before a new one is made.
            Destroy(texture);
        }
        
        // ReadPixels reads what has already been rendered, so the copy waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
        texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        cam.Stop();
        background.enabled = false;
        
        MeoController.instance.SetActive(false);
        MeoController.instance.SetInteractAble(false);
        
        picturePanel.SetActive(true);
        picture.enabled = true;
        picture.material.mainTexture = texture;
        
        byte[] bytes = texture.EncodeToPNG();
        // Touch comes back even when the photo can't be written.
        try
        {
            // The name records the time to the second, so two captures within one second share a
            // name and the later file replaces the earlier.
            File.WriteAllBytes(path + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png", bytes);
            AdController.adcontrol.refresh();
        }
        finally
        {
            TouchHandle.instance.activeMouse(true);
        }
    }

}

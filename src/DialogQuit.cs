/*
 * Quit dialog actions: quitting and continuing both first unpause audio and restore normal time
 * scale. Continue shows a banner through AdController when ShowBanner is on and load is set but
 * inactive, then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogQuit : MonoBehaviour {

    public bool ShowBanner;
    public GameObject load;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void QuitGame()
    {
        AudioListener.pause = false;
        Time.timeScale = 1.0f;
        Application.Quit();
    }

    public void ContinueGame()
    {
        AudioListener.pause = false;
        Time.timeScale = 1.0f;

        if (ShowBanner && load != null && load.activeInHierarchy == false)
        {
            AdController.adcontrol.showBanner();
        }
        this.gameObject.SetActive(false);
    }
}

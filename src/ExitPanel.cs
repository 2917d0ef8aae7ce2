/*
 * Shows or hides the exit panel; each time it is shown, adButton gets a randomly chosen ExitAds
 * image and link.
 */
using UnityEngine;

[System.Serializable]
public class ExitAds
{
    public string link;
    public Sprite image;
}
public class ExitPanel : MonoBehaviour {
    public ExitAds[] exitads;
    int rnd;
    public AdButton adButton;
    public void SetActive(bool active)
    {
        this.gameObject.SetActive(active);
        if (active == true)
        {
            // Integer Random.Range excludes its maximum, so every index is valid; exitads must
            // hold at least one entry.
            rnd = Random.Range(0, exitads.Length);
            adButton.SetAds(exitads[rnd].image, exitads[rnd].link);
        }
    }
}

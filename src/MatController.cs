/*
 * Makes the object blink. Child 0 is the normal pose and child 1 the blink pose; every 3 to 6
 * seconds the blink pose shows for 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class MatController : MonoBehaviour {
	
	float timer;
    private GameObject normalPose, blinkPose;

    /// <summary>
    /// Static, so setting it to false pauses the countdown of every instance at once.
    /// </summary>
    public static bool canAnim = true; 

	// Use this for initialization
	void Awake () {
		normalPose = transform.GetChild(0).gameObject;
		blinkPose = transform.GetChild(1).gameObject;
        normalPose.SetActive(true);
	    blinkPose.SetActive(false);
	}

    void Start()
    {
        // Integer Random.Range excludes 7, which gives 3, 4, 5 or 6 seconds.
        timer = Random.Range(3, 7);
    }
	
	// Update is called once per frame
	void Update () {
        if (!canAnim) return;
        timer -= Time.deltaTime;
		if (timer <= 0) {
			 timer = Random.Range(3, 7);
			 StartCoroutine(Animate());
		}
	}
	
		
    IEnumerator Animate()
    {
        normalPose.SetActive(false);
        blinkPose.SetActive(true);
        yield return new WaitForSeconds(0.3f);
        normalPose.SetActive(true);
        blinkPose.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// Forwards a mouse click on this collider as a named message to another object.
/// </summary>
public class PressButtonInDialogQuit : MonoBehaviour {

    public string mess;
    public GameObject OJReceive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        // DontRequireReceiver makes a target without a matching method a silent no-op; OJReceive
        // must be assigned.
        OJReceive.SendMessage(mess, SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * When clicked, calls scene.SetCollider(true) and hides the exit panel; prepare does nothing.
 */
using UnityEngine;

public class ButtonResume : AlmeVik.ButtonOneClick {
    
    public MainMenuScene scene;
    public ExitPanel panel;

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
	    scene.SetCollider(true);
        panel.SetActive(false);

	}
}

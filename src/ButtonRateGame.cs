/*
 * A one-click button that opens the game's store listing through Application.OpenURL.
 */
using UnityEngine;
using AlmeVik;

public class ButtonRateGame : ButtonOneClick {

	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kittystyle");
	}
}

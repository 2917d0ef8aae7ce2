/*
 * Flips background music mute on each click and shows SpriteOn or SpriteOff to match.
 */
using UnityEngine;
using AlmeVik;

public class ButtonToggleMusic : ButtonOneClick {
	
	// PUBLIC ATTRIBUTE
	public Sprite SpriteOn;
	public Sprite SpriteOff;
	
	//PRIVATE ATTRIBUTE
	private SpriteRenderer sr;
	/// <summary>
	/// Starts true without reading BackgroundSoundHandle, so the first click always mutes.
	/// </summary>
	bool _musicOn = true;
	
	public override void prepare()
	{
		sr = GetComponent<SpriteRenderer>();
	}
	
	public override void run()
	{
		_musicOn = !_musicOn;
		
		BackgroundSoundHandle.instance.setMute(!_musicOn);
		sr.sprite = _musicOn ? SpriteOn : SpriteOff;
	}
}

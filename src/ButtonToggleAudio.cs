/*
 * Flips sound-effect mute on each click and shows SpriteOn or SpriteOff to match.
 */
using UnityEngine;
using AlmeVik;

public class ButtonToggleAudio : ButtonOneClick {

	// PUBLIC ATTRIBUTE
	public Sprite SpriteOn;
	public Sprite SpriteOff;

	//PRIVATE ATTRIBUTE
	private SpriteRenderer sr;
	/// <summary>
	/// Starts true without reading SoundEffectHandle, so the first click always mutes.
	/// </summary>
	bool _audioOn = true;
	
	public override void prepare()
	{
		sr = GetComponent<SpriteRenderer>();
	}
	
	public override void run()
	{
		_audioOn = !_audioOn;
		
		SoundEffectHandle.instance.setMute(!_audioOn);
		sr.sprite = _audioOn ? SpriteOn : SpriteOff;
	}
}

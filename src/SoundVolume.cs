/*
 * Init sets BGM to 0.2 and resets voice, SE and mute.
 */
using UnityEngine;

public class SoundVolume {
	public float BGM = 1f;
	public float Voice = 1f;
	public float SE = 1f;
	public bool Mute = false;
	
	public void Init() {
		BGM = 0.2f;
		Voice = 1f;
		SE = 1f;
		Mute = false;
	}
}

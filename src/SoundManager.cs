using UnityEngine;

/// <summary>
/// Plays the game's sounds through GameAudio. Sound can be switched off; the setting is saved.
/// </summary>
public static class SoundManager
{
	static bool muted = PrefsManager.getSound() == 0;

	public static bool Muted
	{
		get { return muted; }
	}

	public static GameAudio GameAudio
	{
		get { return global::GameAudio.Instance; }
	}

	public static void PlaySound(AudioClip clip)
	{
		GameAudio.effects.PlayOneShot(clip);
	}

	public static void FadeInLoopSound(AudioClip clip)
	{
		GameAudio.bgVolume = 1;
		GameAudio.minVolume = 0.4f;
		GameAudio.loop.clip = clip;
		GameAudio.loop.volume = 0;
		GameAudio.loop.Play();
	}

	public static void FadeOutBgSound()
	{
		GameAudio.bgVolume = -1;
		GameAudio.minVolume = 0;
	}

	public static void StopBgSound()
	{
		GameAudio.loop.Stop();
	}

	/// <summary>1 switches all sound on, 0 off.</summary>
	public static void setMuteSound(int on)
	{
		muted = on == 0;
		PrefsManager.saveSound(on);
		GameAudio.effects.mute = GameAudio.loop.mute = muted;
	}

	public static void Pause()
	{
		GameAudio.loop.Pause();
	}

	public static void UnPause()
	{
		GameAudio.loop.UnPause();
	}
}

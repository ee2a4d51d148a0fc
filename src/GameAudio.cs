using UnityEngine;

/// <summary>
/// The game's sounds, one source for effects and one for the rolling loop. bgVolume is the
/// direction (+1 or -1) in which the loop's volume moves each frame.
/// </summary>
public class GameAudio : MonoBehaviour
{
	public static GameAudio Instance { get; private set; }

	public AudioClip[] gate;
	public AudioClip[] prizes;
	public AudioClip roll, ball_explosion, ball_start, collect_coin, vzryv_priza, daily_bonus,
		replay_priletaet, viezd_sredney_knopki, sunduk_prigaet, zapolnenie_zvezdy,
		bonus_game_schet, bonus_game_go, coin_add, padenie_sverhu, coin_move_up,
		share_priletaet, new_card;

	public int bgVolume = 1;
	/// <summary>Lowest volume of the loop while it plays; 0 fades it out.</summary>
	public float minVolume = 0.4f;

	public AudioSource effects { get; private set; }
	public AudioSource loop { get; private set; }

	void Awake()
	{
		Instance = this;
		effects = gameObject.AddComponent<AudioSource>();
		loop = gameObject.AddComponent<AudioSource>();
		loop.loop = true;
		effects.mute = loop.mute = SoundManager.Muted;
	}

	void Update()
	{
		if (!loop.isPlaying)
		{
			return;
		}
		loop.volume = Mathf.Clamp(loop.volume + bgVolume * Time.deltaTime, minVolume, 1);
		if (loop.volume <= 0)
		{
			loop.Stop();
		}
	}
}

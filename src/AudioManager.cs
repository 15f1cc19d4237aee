/*
 * Plays sound effects through a single shared audio source: each Play method swaps in its clip and
 * restarts playback, so a new sound cuts off one still playing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public AudioSource[] GameAudio;
	public AudioSource ballSounds;

	public AudioClip tableTap;
	public AudioClip floorTap;
	public AudioClip batHitting;
	public AudioClip batsmashing;

	void Start () 
	{
		GameAudio = Camera.main.GetComponents<AudioSource>();
		// Only the first AudioSource on the main camera is used.
		ballSounds = GameAudio [0];
	}
	
	public void PlayFloorTap()
	{
		ballSounds.clip = floorTap;
		ballSounds.Play ();
	}

	public void PlayBatHittingSound()
	{
		ballSounds.clip = batHitting;
		ballSounds.Play ();
	}

	public void PlayBatSmashing()
	{
		ballSounds.clip = batsmashing;
		ballSounds.Play ();
	}

	public void PlayTableTap()
	{
		ballSounds.clip = tableTap;
		ballSounds.Play ();
	}
}

using UnityEngine;

/// <summary>
/// Index into SoundManager._BGClips.
/// </summary>
public enum BG_SOUNDS {
	MAIN_MENU = 0,
	LEVEL_SELECTION = 1,
	BAT_SELECTION = 2,
	GAMEPLAY = 3,
}

/// <summary>
/// Survives scene loads. Plays the background track of each scene and the effects. The sound
/// choice is kept in PlayerPrefs under "Sound" (0 on, 1 off), the key MainUI uses too.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Insatnce;

	public AudioSource _BGSource;
	public AudioSource _EffectsSource;

	public AudioClip[] _BGClips;
	public AudioClip _LevelCompleteClip;

	int miCurrentBG = -1;

	void Awake ()
	{
		DontDestroyOnLoad(this);
		if(Insatnce == null)
		{
			Insatnce = this;
		}
	}

	void OnEnable ()
	{
		if(Insatnce == null)
		{
			Insatnce = this;
		}
	}

	void OnDisable ()
	{
		if(Insatnce)
		{
			Insatnce = null;
		}
	}

	void Start ()
	{
		// The saved choice is applied once the scene has set the sources.
		SetSoundStatus();
	}

	/// <summary>
	/// A track that is already playing goes on without restarting. A track with no clip does
	/// nothing.
	/// </summary>
	public void SetBGSounds (BG_SOUNDS bgSound)
	{
		int track = (int)bgSound;
		if(_BGSource == null || _BGClips == null || track < 0 || track >= _BGClips.Length)
		{
			return;
		}
		if(track == miCurrentBG)
		{
			return;
		}
		miCurrentBG = track;
		_BGSource.clip = _BGClips[track];
		_BGSource.Play();
	}

	public void OnSoundButtonClick ()
	{
		if(PlayerPrefs.GetInt("Sound") == 0)
		{
			PlayerPrefs.SetInt("Sound", 1);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
		SetSoundStatus();
	}

	public void OnLevelCompleteSound ()
	{
		if(_EffectsSource == null)
		{
			return;
		}
		_EffectsSource.clip = _LevelCompleteClip;
		_EffectsSource.Play();
	}

	//mutes both sources while the saved choice is off
	void SetSoundStatus ()
	{
		bool isSoundOff = PlayerPrefs.GetInt("Sound") == 1;
		if(_BGSource)
		{
			_BGSource.mute = isSoundOff;
		}
		if(_EffectsSource)
		{
			_EffectsSource.mute = isSoundOff;
		}
	}
}

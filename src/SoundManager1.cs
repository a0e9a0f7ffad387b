/*
 * Plays the game's music and one-shot effects. The AudioSource on this object carries the GUI or
 * gameplay music that SoundStatefunction selects, gated by _isound. Each effect method plays its
 * clip with AudioSource.PlayClipAtPoint, but only when the clip is assigned and _isfx is 1. Start
 * turns both flags on, and later calls to the toggle methods change them.
 */
using UnityEngine;

public class SoundManager1 : MonoBehaviour {

	public AudioClip addCoinSound;
	public AudioClip BallBounceSound;
	public AudioClip AIBallReturnSound;
	public AudioClip BallHitNetSound;
	public AudioClip BallHitEnvSound;
	public AudioClip BallGenerationsound;
	public AudioClip faultSound;
	public AudioClip guiSound;
	public AudioClip gamePlaySound;
	public AudioClip SetWinSound;
	public AudioClip SetLostSound;
	public AudioClip GameWinSound;
	public AudioClip GameLostSound;
	public AudioClip normalButtonSound;
	public AudioClip DeuceSound;
	public AudioClip serveSound;
	public AudioClip setPointSound;
	public AudioClip serveChangeSound;
	public AudioClip matchPointSound;
	
	/// <summary>
	/// Indexed by ShotEvent; the caller chooses which shot clip plays.
	/// </summary>
	public AudioClip[] ShotSound;
	
	public enum soundstateInGame
	{
		gameplay,
		gui,
	}
	public soundstateInGame soundState;

	/// <summary>
	/// 1 means music on and 0 stops the source. Any value other than 1 also blocks
	/// SoundStatefunction from switching clips.
	/// </summary>
	public int _isound;      
	/// <summary>
	/// Only the value 1 lets effects play; any other value silences every effect method.
	/// </summary>
	public int _isfx;        

	/// <summary>
	/// Assigned in Start, not Awake, so scripts that read it before this Start runs do not get this
	/// object.
	/// </summary>
	public static SoundManager1 instance;
	public DataSaveDevice _dataSavedevice;
	public ScreenManager _MainScreenManager;
	float normalButtonVolume = 1.0f;
	public bool _BDisable = true;
	// Use this for initialization
	void Start () {
		instance = this;

		PlayerPrefs.SetString("SoundValue","Sound_1");
		PlayerPrefs.GetString("SfxValue","Sfx_1");

		// Both toggles are forced to 1 on every start, whatever was saved before.
		setSfxToggle(1);
		setSoundToggle(1);
	}
	
	/// <summary>
	/// Case 1 calls Play, which restarts the current clip from the beginning. Values other than 0
	/// and 1 only store the number.
	/// </summary>
	public void setSoundToggle(int i)
	{
		_isound = i;
		
		switch(_isound)
		{
		case 0: GetComponent<AudioSource>().Stop();
			Debug.Log("sfx Off");
			break;
		case 1: GetComponent<AudioSource>().Play();
			Debug.Log("sfx On");
			break;
		}
	}
	
	/// <summary>
	/// Only records the value; each effect method reads _isfx at the moment it is called.
	/// </summary>
	public void setSfxToggle(int i)
	{
		_isfx = i;
		switch(_isfx)
		{
		case 0:break;
		case 1:break;
		}
	}
	
	public void SoundStatefunction(soundstateInGame soundStatevar)
	{
		// When music is off, the requested state is neither played nor remembered. Turning sound
		// back on replays whatever clip was last set.
		if(_isound == 1)
		{
			if(soundStatevar == soundstateInGame.gui)
			{
				GetComponent<AudioSource>().clip = guiSound;
				GetComponent<AudioSource>().Play();
			}
			else if(soundStatevar == soundstateInGame.gameplay)
			{
				GetComponent<AudioSource>().clip = gamePlaySound;
				GetComponent<AudioSource>().Play();
			}
		}
	}
	
	public void AddCoinsEvent()
	{
		if(addCoinSound != null && _isfx == 1)
		{
			// PlayClipAtPoint creates a temporary AudioSource at the given position that is
			// removed when the clip ends. That is why overlapping effects need no source of their
			// own here.
			AudioSource.PlayClipAtPoint(addCoinSound, Vector3.zero, 1);
		}
	}
	//normal button related sound
	public void NormalButtonSoundEvent()
	{
		if(normalButtonSound != null && _isfx == 1)
		{
			// Plays at a fixed offset from the origin, at normalButtonVolume, which stays 1.
			AudioSource.PlayClipAtPoint(normalButtonSound,new Vector3(0,0,-18), normalButtonVolume);
		}
	}
	
	public void BallGenerationEvent(Vector3 pos)
	{
		if(BallGenerationsound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(BallGenerationsound, pos, 1);
		}
	}
	/// <summary>
	/// The caller supplies the volume, so how loud a bounce is can depend on the impact.
	/// </summary>
	public void BallBounceEvent(Vector3 pos, float volume)
	{
		if(BallBounceSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(BallBounceSound, pos, volume);
		}
	}
	
	public void BallHitNetEvent(Vector3 pos, float volume)
	{
		if(BallHitNetSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(BallHitNetSound, pos, volume);
		}
	}
	public void BallHitEnvEvent(Vector3 pos, float volume)
	{
		if(BallHitEnvSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(BallHitEnvSound, pos, volume);
		}
	}
	
	public void AIBallReturnEvent(Vector3 pos, float volume)
	{
		if(AIBallReturnSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(AIBallReturnSound, pos, volume);
		}
	}
	
	public void ShotEvent(int i ,Vector3 pos)
	{
		// ShotSound[i] is read before _isfx is checked, so i must be in range even when effects
		// are off.
		if(ShotSound[i] != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(ShotSound[i], pos, 1);
		}
	}
	
	public void serveSoundEvent()
	{
		if(serveSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(serveSound, Vector3.zero, 1);
		}
	}
	
	public void setWinSoundEvent()
	{
		if(SetWinSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(SetWinSound, Vector3.zero, 1);
		}
	}
	
	public void setLostSoundEvent()
	{
		if(SetLostSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(SetLostSound, Vector3.zero, 1);
		}
	}
	public void gameWinSoundEvent()
	{
		if(GameWinSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(GameWinSound, Vector3.zero, 1);
		}
	}
	
	public void gameLostSoundEvent()
	{
		if(GameLostSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(GameLostSound, Vector3.zero, 1);
		}
	}
	
	public void faultEvent()
	{
		if(faultSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(faultSound, Vector3.zero, 1);
		}
	}
	
	public void DeuceEvent()
	{
		if(DeuceSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(DeuceSound, Vector3.zero, 1);
		}
	}
	
	public void serveChangeSoundEvent()
	{
		if(serveChangeSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(serveChangeSound, Vector3.zero, 1);
		}
	}
	
	public void setPointSoundEvent()
	{
		if(setPointSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(setPointSound, Vector3.zero, 1);
		}
	}
	
	public void matchPointSoundEvent()
	{
		if(matchPointSound != null && _isfx == 1)
		{
			AudioSource.PlayClipAtPoint(matchPointSound, Vector3.zero, 1);
		}
	}

}

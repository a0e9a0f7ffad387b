using UnityEngine;

public class SoundManagerImplementation : MonoBehaviour 
{
	public delegate void DestroyCallBack();
	public DestroyCallBack _DestroyCallBack;

	[HideInInspector]	
	public SoundPlayer 	mSoundFXPlayer;
	[HideInInspector]	
	public MusicPlayer 	mBGMusicPlayer;
	
	/// <summary>
	/// Players are found by object name only when this component wakes, so "MusicBox" and
	/// "SoundFXBox" must exist in the scene at that moment.
	/// </summary>
	void Awake()
	{		
		// finding the BG music player
		GameObject lGO = GameObject.Find("MusicBox");
		if(lGO != null)
		{
			mBGMusicPlayer = lGO.GetComponent<MusicPlayer>();
		}
		
		// finding the SFX player
	 	lGO = GameObject.Find("SoundFXBox");
		if(lGO != null)
		{
			mSoundFXPlayer = lGO.GetComponent<SoundPlayer>();
		}
	}

	/// <summary>
	/// PlaySFX the specified pString.
	/// </summary>
	/// <param name="pString">P string.</param>
	public void PlaySFX(string pString)
	{
		if(mSoundFXPlayer != null)
		{
			mSoundFXPlayer.PlaySound(pString);
		}
		else
		{
			//do nothing
		}
    }
	
	/// <summary>
	/// PlayBGMusic the sound.
	/// </summary>
	/// <param name="pString">P string.</param>
	public void PlayBGMusic(string pString)	
	{
		if(mBGMusicPlayer != null)
		{
			mBGMusicPlayer.PlaySound(pString);
		}
		else
		{
			//do nothing
		}
    }
	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public void OnPause()
	{
		// pause-ing sfx
		if(mSoundFXPlayer != null)
		{
			mSoundFXPlayer.Pause();
		}
		
		// pause-ing background music
		if(mBGMusicPlayer != null)
		{
			mBGMusicPlayer.Pause();
		}
	}
	
	/// <summary>
	/// Raises the resume event.
	/// </summary>
	public void OnResume()
	{
		// resuming sfx
		if(mSoundFXPlayer != null)
		{
			mSoundFXPlayer.Resume();
		}
		
		// resume-ing background music
		if(mBGMusicPlayer != null)
		{
			mBGMusicPlayer.Resume();
		}
	}

	/// <summary>
	/// Raises the slow down event.
	/// </summary>
	public void OnSlowDown(bool pState)
	{
		// Unlike the other handlers these have no null checks and throw if either player was not
		// found.
		mBGMusicPlayer.OnSlowDown(pState);		
		mSoundFXPlayer.OnSlowDown(pState);
	}

	/// <summary>
	/// Raises the stop event.
	/// </summary>
	public void OnStop()
	{
		// stopping sfx
		if(mSoundFXPlayer != null)
		{
			mSoundFXPlayer.Stop();
		}
		
		// stopping background music
		if(mBGMusicPlayer != null)
		{
			mBGMusicPlayer.Stop();
		}
	}
	
	public void GamePaused()
	{
		mBGMusicPlayer.GamePaused();
		mSoundFXPlayer.GamePaused();
	}
	
	public void GameResumed()
	{
		mBGMusicPlayer.GameResumed();
		mSoundFXPlayer.GameResumed();		
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
	{	
		// Lets SoundManager drop its static reference so a destroyed instance is not handed out.
		if(_DestroyCallBack != null)
		{
			_DestroyCallBack();
		}
	}
}

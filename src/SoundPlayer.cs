/*
 * Plays sound effects by name through the attached AudioSource using PlayOneShot, so effects can
 * overlap without replacing the source's clip. Start builds _ClipNames in the same order as
 * _ArrayClips and sets the volume from the "Music" preference. Names that are not found are loaded
 * from Resources and appended to both arrays. Pitch handling for slow-down, game pause and resume
 * works through mbSlowDown.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour 
{
	private string _StorageName = "SFXVolume";
	private string _MuteName = "SFXVolumeMute";
	
	[HideInInspector]
	public bool _Mute;
	[HideInInspector]
	public  string[] _ClipNames = new string[0];
	public AudioClip[] _ArrayClips = new AudioClip[0];
	[HideInInspector]
	public float _Volume = 1;	
	
	bool mbSlowDown;
	
	void Awake()
	{
		
	}
	
	void Start () 
	{
		Debug.Log ("PlayerPrefs.HasKey(_StorageName)" + PlayerPrefs.HasKey(_StorageName));
		// Mute
		_Mute = false;
		if (_MuteName != string.Empty)
		{
			if (PlayerPrefs.HasKey(_MuteName))
			{
				_Mute = PlayerPrefs.GetInt(_MuteName) == 1;
			}
			else
			{
				PlayerPrefs.SetInt(_MuteName, _Mute ? 1 : 0);
			}
		}
		
		// This first assignment uses the field's current value. It is overwritten a few lines
		// later once the preference is read.
		GetComponent<AudioSource>().volume = _Volume;
		_ClipNames = new  string[_ArrayClips.Length];
		for(int i = 0; i < _ArrayClips.Length; i++)
		{
			_ClipNames[i] = _ArrayClips[i].name;
		}

		// "Music" set to 0, or missing (GetInt returns 0), gives volume 1; any other value gives
		// 0.
		if(PlayerPrefs.GetInt("Music") == 0)
		{
			_Volume = 1;
		}
		else
		{
			_Volume = 0;
		}
		GetComponent<AudioSource>().volume = _Volume;
		Debug.Log("Volume "+GetComponent<AudioSource>().volume);
	}

	void Update () 
	{
          
	}
	
	
	public  void SetMute(bool  pStatus)
	{
	}
	
	
	public  void PlaySound(string fileName)
	{
		bool exists = false;
		int currentIndex = 0;
		// No break, so a name listed twice resolves to its last index.
		for(int i = 0; i < _ClipNames.Length; i++)
		{
			if(_ClipNames[i] == fileName)
			{
				exists = true;
				currentIndex = i;
			}
		}

		if(exists)
		{
			// PlayOneShot leaves the source's clip unchanged, so several effects can sound at once
			// on the same source.
			GetComponent<AudioSource>().PlayOneShot(_ArrayClips[currentIndex]);
		}
		else
		{
			AddNewClipAndPlayIfPossible(fileName, true);
		}
	}
	
	/// <summary>
	/// Appends the loaded clip to _ArrayClips and its name to _ClipNames at the old length. With 4
	/// clips, the new one sits at index 4, and later calls with that name find it without loading
	/// again. If no AudioClip loads, both arrays stay as they were, and any exception is caught
	/// without playing anything.
	/// </summary>
	private void AddNewClipAndPlayIfPossible(string pClipName, bool pPlay)
	{
		try
		{
			AudioClip lMusicClip = Resources.Load(pClipName) as AudioClip;
			if(lMusicClip != null)
			{
				AudioClip[] lArrayClipsOriginal = _ArrayClips;
				_ArrayClips = new AudioClip[lArrayClipsOriginal.Length + 1];
				
				for(int i = 0; i < lArrayClipsOriginal.Length; i ++)
				{
					_ArrayClips[i] = lArrayClipsOriginal[i];
				}
				
				_ArrayClips[lArrayClipsOriginal.Length] = lMusicClip;
				
				
				string[] lClipNamesOriginal = _ClipNames;
				_ClipNames = new string[lClipNamesOriginal.Length + 1];				
								
				for(int i = 0; i < lClipNamesOriginal.Length; i ++)
				{
					_ClipNames[i] = lClipNamesOriginal[i];
				}
				_ClipNames[lArrayClipsOriginal.Length] = pClipName;
				
				GetComponent<AudioSource>().PlayOneShot(_ArrayClips[lArrayClipsOriginal.Length]);
			}
			else
			{
			}
		}
		catch
		{
			// do nothing
		}
	}
	
	public void Pause()
	{
		GetComponent<AudioSource>().Pause();
	}
	
	public void Resume()
	{
		GetComponent<AudioSource>().Play();
	}
	
	public void Stop()
	{
		GetComponent<AudioSource>().Stop();
	}
	
	public void OnSlowDown(bool pState)
	{
		if(pState)
		{
			GetComponent<AudioSource>().pitch = 0.5f;
		}
		else
		{
			GetComponent<AudioSource>().pitch = 1f;	
		}
		
		mbSlowDown = pState;
	}

	/// <summary>
	/// Pitch goes back to 1 while paused, but mbSlowDown is kept so GameResumed can restore 0.5.
	/// </summary>
	public void GamePaused()
	{
		GetComponent<AudioSource>().pitch = 1.0f;
	}

	public void GameResumed()
	{
		if(mbSlowDown)
		{
			GetComponent<AudioSource>().pitch = 0.5f;
		}
		else
		{
			GetComponent<AudioSource>().pitch = 1f;
		}
	}
}

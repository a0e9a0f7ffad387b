/*
 * Plays background music through the attached AudioSource, one clip at a time. Clips are found by
 * name in _ClipNames, which Start builds in the same order as _BGMusicArray. Names that are not
 * there are loaded from Resources and appended to both arrays. Pitch drops to half during
 * slow-down, goes back to normal on game pause and is restored from mbSlowDown on resume.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
	private string _StorageName = "BGVolume";
	private string _MuteName = "BGVolumeMute";
	
	[HideInInspector]
	public bool _Mute;
	[HideInInspector]
	public string[] _ClipNames = new string[0];
	public AudioClip[] _BGMusicArray = new AudioClip[0];
	[HideInInspector]
	public float _Volume = 1;	
	
	private bool mbSlowDown;
	
	void Awake()
	{
		if(_Volume == 0)
		{
			_Volume = 1;
		}
	}
	
	void Start () 
	{
		// The final volume comes from the "Sound" preference below: 0, or a missing key (GetInt
		// returns 0), gives full volume, and any other value gives silence.
		_Volume = 1;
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
		
		
		_ClipNames = new  string[_BGMusicArray.Length];
		// _ClipNames[i] names _BGMusicArray[i]. Both arrays must keep the same length and order,
		// because PlaySound finds an index in one and reads the other with it.
		for(int i = 0; i < _BGMusicArray.Length; i++)
		{
			_ClipNames[i] = _BGMusicArray[i].name;
		}
		
		if(PlayerPrefs.GetInt("Sound") == 0)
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
		
	public void PlaySound(string fileName)
	{
		bool exists = false;
		int currentIndex = 0;
		// The loop does not stop at the first match, so if a name appears twice, the later index
		// is used.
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
			GetComponent<AudioSource>().clip = _BGMusicArray[currentIndex];
			GetComponent<AudioSource>().Play();
		}
		else
		{
			AddNewClipAndPlayIfPossible(fileName, true);
		}
   	}
	
	/// <summary>
	/// Grows both arrays by one and puts the loaded clip at the old length; with 3 clips, the new
	/// one goes to index 3 in both. If Resources.Load finds no AudioClip, nothing changes. Any
	/// exception is caught and nothing plays.
	/// </summary>
	private void AddNewClipAndPlayIfPossible(string pClipName, bool pPlay)
	{
		try
		{
			AudioClip lMusicClip = Resources.Load(pClipName) as AudioClip;
			if(lMusicClip != null)
			{
				AudioClip[] lArrayClipsOriginal = _BGMusicArray;
				_BGMusicArray = new AudioClip[lArrayClipsOriginal.Length + 1];
				
				for(int i = 0; i < lArrayClipsOriginal.Length; i ++)
				{
					_BGMusicArray[i] = lArrayClipsOriginal[i];
				}
				
				_BGMusicArray[lArrayClipsOriginal.Length] = lMusicClip;
				
				
				string[] lClipNamesOriginal = _ClipNames;
				_ClipNames = new string[lClipNamesOriginal.Length + 1];				
				
				for(int i = 0; i < lClipNamesOriginal.Length; i ++)
				{
					_ClipNames[i] = lClipNamesOriginal[i];
				}
				_ClipNames[lArrayClipsOriginal.Length] = pClipName;
				Stop();
				GetComponent<AudioSource>().clip = _BGMusicArray[lArrayClipsOriginal.Length];
				GetComponent<AudioSource>().Play();				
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
	/// Resets pitch but keeps mbSlowDown, so GameResumed can reapply 0.5.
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

/*
 * Wraps PlayerPrefs and, in Awake, detects a first launch: firstTime becomes 0 when the stored
 * "firstTime" flag is not 1, and the flag is then written so every later launch sees 1.
 */
using UnityEngine;

public class DataSaveDevice : MonoBehaviour {
	
	public static DataSaveDevice instance;
	
	
	public int firstTime ;

	void Awake(){
		instance = this;

		if(getIntDataFromDevice("firstTime") != 1)
		{
			firstTime = 0;
			saveIntDataInDevice("firstTime",1);
		} 
		else if(getIntDataFromDevice("firstTime") == 1)
		{  
			firstTime = 1;
		}
	}

	public void saveDataInDevice(string key, string id){		
		PlayerPrefs.SetString(key, id);
	}

	public void saveIntDataInDevice(string key, int id){		
		PlayerPrefs.SetInt(key, id);
	}

	public int getIntDataFromDevice(string key)
	{
		return PlayerPrefs.GetInt(key);
	}
	
	public string getStringDataFromDevice(string key)
	{
		return PlayerPrefs.GetString(key);
	}
}

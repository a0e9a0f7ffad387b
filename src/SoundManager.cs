/*
 * Lazily creates a single SoundManagerImplementation on a new GameObject that survives scene
 * loads. Its destroy callback clears the cached reference, so the next access to Instance builds a
 * fresh one.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManagerImplementation mInstance = null;
	
    private static void OnDestroyCallBack()
    {
		mInstance = null;
	}
	
	public static SoundManagerImplementation Instance
	{
	   get
	   {
			if(mInstance == null)
			{
			   GameObject go = new GameObject();
			   DontDestroyOnLoad(go);
			   go.name = "SoundManagerImplementation";
			   mInstance = go.AddComponent<SoundManagerImplementation>();
			   mInstance._DestroyCallBack = OnDestroyCallBack;		   		   
			}
			return mInstance;
		}
	}
}

/*
 * Loads the saved player name into an on-screen text field and picks fonts for the GUI skin from
 * the screen height. On each GUI pass it keeps only the characters allowed by whichever of the
 * three filter flags are set, then draws the field scaled to the screen. The edited value is then
 * written back to the player object and to device storage under "PlayerName". With none of the
 * flags set, every character is dropped before drawing.
 */
using UnityEngine;
using System.Text;
public class InputTextManager : MonoBehaviour {

	public string textFieldValue = string.Empty;
	public GUISkin myskin;
	public bool numberOnly;
	public bool stringOnly;
	public bool numberorStringOnly;
	public StringBuilder textFieldTemp;
	
	public Rect Pos;
	public int maxLetter;
	
	public static InputTextManager instance;
	public Font ipadFont;
	public Font ipodFont;
	public Font ipad3Font;

	public void Start(){
		playerScript.instance._sPlayerName = DataSaveDevice.instance.getStringDataFromDevice("PlayerName");
		textFieldValue = playerScript.instance._sPlayerName;
		
		// Branches are chosen by height alone. For example, 768 picks ipadFont, and 1536 falls to
		// the last branch and also sets the label font. Heights of 320 and 1001–1200 leave the
		// skin fonts as they are, and any other height below 480 also falls to the last branch.
		if (Screen.height == 320){
		}// iPhone
		else if (Screen.height >= 480 && Screen.height <= 600){
			myskin.font = ipodFont;
			myskin.textField.font = ipodFont;
		}// iPhone4
		else if (Screen.height >600 && Screen.height<=720){
			myskin.font = ipodFont;
			myskin.textField.font = ipodFont;
		}// iPhone5
		else if (Screen.height >720 && Screen.height<=1000){
			myskin.font = ipadFont;
			myskin.textField.font = ipadFont;
		}// iPad
		else if (Screen.height >1000 && Screen.height<=1200){
		}// iPad3
		else{
			myskin.font = ipad3Font;
			myskin.textField.font = ipad3Font;
			myskin.label.font = ipad3Font;
		} 
		
		instance = this;
	}	
	
	public void OnGUI () {
		GUI.skin = myskin;	
		textFieldTemp = new StringBuilder();
		// The filtered text is built fresh on each pass, so characters typed since the last pass
		// are checked before the field is drawn again.
		foreach(char optionValue in textFieldValue) 
		{ 
			if(numberOnly && char.IsDigit(optionValue))
				textFieldTemp.Append(optionValue);
			if(stringOnly && char.IsLetter(optionValue))
				textFieldTemp.Append(optionValue);
			if(numberorStringOnly && char.IsLetterOrDigit(optionValue))
				textFieldTemp.Append(optionValue);
			
		}
		
		// Pos holds fractions of the screen, so Pos.x 0.25 on a 1024-pixel-wide screen places the
		// field at x 256. maxLetter caps the length GUI.TextField accepts.
		textFieldValue = GUI.TextField(new Rect(Pos.x*Screen.width,Pos.y*Screen.height,Pos.width*Screen.width,Pos.height*Screen.height), textFieldTemp.ToString (),maxLetter);
		playerScript.instance._sPlayerName = textFieldValue;
		// Runs on every OnGUI call, so storage is rewritten even when the name has not changed.
		DataSaveDevice.instance.saveDataInDevice("PlayerName",playerScript.instance._sPlayerName);
	}
}

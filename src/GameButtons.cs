/*
 * Handlers for the pause and level-end buttons. Pause sets time scale to zero, pauses audio and
 * shows PauseUI, and Resume, Restart, Next and Menu each set the time scale back to one. Next
 * records progress in PlayerPrefs under two keys: the int "level", taken from the name passed in,
 * and the string "load", which it reads and then advances before loading scene "5".
 */
using UnityEngine;

public class GameButtons : MonoBehaviour 
{
	public GameObject PauseUI;
	/// <summary>
	/// Holds the "load" PlayerPrefs string read in Next.
	/// </summary>
	private string level;
	// Use this for initialization
	void Start () {
	
	}

	public void Restart()
	{
		// Time scale carries over between scene loads, so it is reset before reloading.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Application.LoadLevel (Application.loadedLevelName);

	}

	public void Resume()
	{
		Time.timeScale = 1f;
		AudioListener.pause = false;
		PauseUI.SetActive (false);
	
	}

	/// <summary>
	/// Each name from "2" to "14" stores one less as the int "level", so "5" stores 4; any other
	/// name leaves "level" unchanged.
	/// </summary>
	public void Next(string nextlevelname)
	{	
		Time.timeScale = 1f;
		if(nextlevelname.Equals("2"))
		{
			PlayerPrefs.SetInt("level",1);
		}
		if(nextlevelname.Equals("3"))
		{
			PlayerPrefs.SetInt("level",2);
		}
		if(nextlevelname.Equals("4"))
		{
			PlayerPrefs.SetInt("level",3);
		}
		if(nextlevelname.Equals("5"))
		{
			PlayerPrefs.SetInt("level",4);
		}
		if(nextlevelname.Equals("6"))
		{
			PlayerPrefs.SetInt("level",5);
		}
		if(nextlevelname.Equals("7"))
		{
			PlayerPrefs.SetInt("level",6);
		}
		if(nextlevelname.Equals("8"))
		{
			PlayerPrefs.SetInt("level",7);
		}
		if(nextlevelname.Equals("9"))
		{
			PlayerPrefs.SetInt("level",8);
		}
		if(nextlevelname.Equals("10"))
		{
			PlayerPrefs.SetInt("level",9);
		}
		if(nextlevelname.Equals("11"))
		{
			PlayerPrefs.SetInt("level",10);
		}
		if(nextlevelname.Equals("12"))
		{
			PlayerPrefs.SetInt("level",11);
		}
		if(nextlevelname.Equals("13"))
		{
			PlayerPrefs.SetInt("level",12);
		}
		if(nextlevelname.Equals("14"))
		{
			PlayerPrefs.SetInt("level",13);
		}
		AudioListener.pause = false;
		// A "load" of "1" to "14" is saved back as the next number and scene "5" is loaded, so "3"
		// becomes "4". "15" loads "mainmenu" and leaves "load" unchanged, and any other value
		// loads no scene. The parameter is overwritten here and does not choose the scene.
		level=PlayerPrefs.GetString("load");
		if(level.Equals("1"))
		{
			nextlevelname="2";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}	
		if(level.Equals("2"))
		{
			nextlevelname="3";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("3"))
		{
			nextlevelname="4";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("4"))
		{
			nextlevelname="5";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("5"))
		{
			nextlevelname="6";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("6"))
		{
			nextlevelname="7";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("7"))
		{
			nextlevelname="8";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("8"))
		{
			nextlevelname="9";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("9"))
		{
			nextlevelname="10";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("10"))
		{
			nextlevelname="11";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("11"))
		{
			nextlevelname="12";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("12"))
		{
			nextlevelname="13";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("13"))
		{
			nextlevelname="14";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("14"))
		{
			nextlevelname="15";
			PlayerPrefs.SetString("load",nextlevelname);
			Application.LoadLevel ("5");
		}
		if(level.Equals("15"))
		{
			nextlevelname="mainmenu";
			Application.LoadLevel (nextlevelname);

		}
	}
	public void Menu()
	{
		Time.timeScale = 1f;
		AudioListener.pause = false;
		Application.LoadLevel("MainMenu");
	}

	public void Pause()
	{
		// Requests an interstitial ad, then stops scaled time and audio until a button resets
		// them.
		AdmobAd.Instance().LoadInterstitialAd(false);
		Time.timeScale = 0f;
		AudioListener.pause = true;
		PauseUI.SetActive (true);
	}
}

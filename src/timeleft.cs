using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Level countdown; islevelfailed doubles as a pause flag, so the clock only runs while it is
/// false.
/// </summary>
public class timeleft : MonoBehaviour
{

	public static bool islevelfailed;

	public Text timerLabel;

	public GameObject levelcompleteGUI;

	public GameObject levelFailedGUI;

	public float time = 0F;

	int minutes = 0;

	int seconds = 0;

	int wholeSeconds = 0;

	string level;

	void Start ()
	{

		islevelfailed = false;
		// Levels outside 1 to 15 keep the inspector's time.
		level = PlayerPrefs.GetString ("load");
		
		if (level.Equals ("1")) {

			time = 60f;
		}
		
		if (level.Equals ("2")) {

			time = 150f;
		}
		if (level.Equals ("3")) {

			time = 200f;
		}
		if (level.Equals ("4")) {

			time = 240f;
		}
		if (level.Equals ("5")) {

			time = 300f;
		}
		if (level.Equals ("6")) {

			time = 280f;
		}
		if (level.Equals ("7")) {

			time = 270f;
		}
		if (level.Equals ("8")) {

			time = 260f;
		}
		if (level.Equals ("9")) {

			time= 250f;
		}
		if (level.Equals ("10")) {

			time = 240f;
		}
		if (level.Equals ("11")) {

			time = 235f;
		}
		if (level.Equals ("12")) {

			time = 230f;
		}
		if (level.Equals ("13")) {

			time = 220f;
		}
		if (level.Equals ("14")) {

			time = 210f;
		}
		if (level.Equals ("15")) {

			time = 200f;
		}
		
	}


	void Update ()
	{ 

	

		if (!islevelfailed) { 
			time -= Time.deltaTime;
			// Minutes and seconds come from the previous frame's wholeSeconds; 125 s shows as 2:05.
			minutes = wholeSeconds / 60;
			seconds = wholeSeconds % 60;
		}
		
		if (wholeSeconds >= 0 && !islevelfailed) {
			wholeSeconds = (int)time;
			timerLabel.text = string.Format ("{0:0}:{1:00}", minutes, seconds);
		}
		
		// The int cast truncates toward zero, so wholeSeconds only goes negative at time <= -1, about
		// a second after the label shows 0:00.
		if (wholeSeconds < 0 && !islevelfailed) {
			AdmobAd.Instance ().LoadInterstitialAd (false);
			islevelfailed = true;
			levelFailedGUI.SetActive (true);
			AudioListener.pause = true;
			Time.timeScale = 0;
			// level failed true
		}
	}

}

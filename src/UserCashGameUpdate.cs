/*
 * On start, adds 50 coins to the saved UserCoins total in PlayerPrefs and shows the new total in
 * this object's Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserCashGameUpdate : MonoBehaviour
{
	int rewardCoins;
	Text UserCashText;

	void Start ()
	{
		UserCashText = GetComponent<Text> ();
		rewardCoins = 50;

		int oldCoins = PlayerPrefs.GetInt ("UserCoins");
		int totalCoins = oldCoins + rewardCoins;
		PlayerPrefs.SetInt ("UserCoins", totalCoins);
		UserCashText.text = "User Cash : " + totalCoins;
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		
	}

}

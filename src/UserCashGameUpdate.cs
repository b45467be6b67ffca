using UnityEngine;
using UnityEngine.UI;

public class UserCashGameUpdate : MonoBehaviour
{
	int currentPrice;
	Text UserCashText;

	void Start ()
	{
		UserCashText = GetComponent<Text> ();
		// Adds 50 coins on every Start; a missing UserCoins key reads as 0, so the first credit
		// gives 50.
		currentPrice = 50;

		int oldPrice = PlayerPrefs.GetInt ("UserCoins");
		int newPrice = currentPrice;
		int totalPrice = oldPrice + newPrice;
		PlayerPrefs.SetInt ("UserCoins", totalPrice);
		UserCashText.text = "User Cash : " + totalPrice;
		
	}
	
	// Update is called once per frame
	void Update ()
	{

		
	}

}

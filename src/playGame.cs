using UnityEngine;
using UnityEngine.UI;

public class playGame : MonoBehaviour {

    public string RateUsURL;              //Here put the Rate Us URL of your app which to put the publisher account URL.
    public string MoreGamesURL;        //Here put the More games URL of your app  which to put the publisher account URL.
    public Text CoinsText;
    // Use this for initialization
    void Start()
    {
        // CoinsText must be set in the Inspector; this call fails when it is unassigned.
        CoinsText = CoinsText.GetComponent<Text>();
        AdmobAd.Instance().LoadInterstitialAd(false);
    }
    void Update()
    {
        // Read every frame so the label tracks coin changes; with no saved UserCoins it shows 0.
        CoinsText.text = PlayerPrefs.GetInt("UserCoins").ToString();
    }
    public void Play()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Application.LoadLevel("PlayerSelection");
      
    }

    public void feedback()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Application.OpenURL(RateUsURL);
    }
    public void MoreGames()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Application.OpenURL(MoreGamesURL);
    }

    public void Quit()
    {
        AdmobAd.Instance().LoadInterstitialAd(false);
        Application.Quit();
    }

}

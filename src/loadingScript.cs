/*
 * Resets time scale, requests an interstitial ad, then loads scene "5" about three seconds after
 * start.
 */
using UnityEngine;

public class loadingScript : MonoBehaviour
{
    private string level;
    private bool Isexecuted;

    // Use this for initialization
    void Start()
    {
        Isexecuted = false;
        AdmobAd.Instance().LoadInterstitialAd(false);
        Time.timeScale = 1;

    }

    // Update is called once per frame
    void Update()
    {
        if (Isexecuted == false)
        {
            // Isexecuted stays false until levelload first runs, so each earlier frame queues
            // another delayed call.
            Invoke("levelload", 3);
        }
    }

    void levelload()
    {
        Isexecuted = true;
        Debug.Log(level);
        Application.LoadLevel("5");
    }
}

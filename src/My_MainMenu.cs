/*
 * Main menu buttons: Play shows an AdMob interstitial and opens level selection, two buttons open
 * URLs set in the inspector, and Exit quits. Update keeps Time.timeScale at 1, so a paused level
 * does not leave the menu frozen.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class My_MainMenu : MonoBehaviour {

    public string more_Fun;
    public string rate_Us;
   
    GameObject title;
    GameObject btn_Play;
    GameObject btn_more_Fun;
    GameObject btn_rate_Us;
    GameObject btn_Exit;
	// Use this for initialization
	void Start () {

        
    }
     public void Exit()
    {
        Application.Quit();
    }
    public void Play()
    {  
       GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
        Application.LoadLevel("Level_Selection");
    }
    public void More_Fun()
    {
        Application.OpenURL(more_Fun);
    }
    public void Rate_Us()
    {
        Application.OpenURL(rate_Us);
    }

	// Update is called once per frame
	void Update () {
        Time.timeScale = 1;
	}
}

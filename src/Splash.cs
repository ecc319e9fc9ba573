using UnityEngine;

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows the splash for 5 seconds of scaled time before loading MainMenu.
        Invoke("Goto_MainMenu", 5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void Goto_MainMenu()
    {
        Application.LoadLevel("MainMenu");
    }
}

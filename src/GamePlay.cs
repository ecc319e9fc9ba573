/*
 * Runs one level by driving pause through gamestop, which Update turns into Time.timeScale on
 * every frame. A one-second countdown fails the level when time runs out. The level completes once
 * Enemys has no children left, which also unlocks the next level for the selection screen. Other
 * scripts switch control modes: Heli_Control_On runs when the helicopter reaches a person, and
 * Player_Control_on runs at the parking point. Restart and exit alternate between two ad calls
 * through the static Counter.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using UnityEngine.UI;
public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Static, so the alternation carries across scene loads: 0 shows a Unity Ads advert if one is
    /// ready, and 1 shows the interstitial on the object tagged Admob.
    /// </summary>
    public static int Counter;
    public GameObject Player;
    public GameObject FolowCamera;
    public GameObject AS_ActionCamera;
    public int Total_Enemy = 5;
    public GameObject Helicopter;
    public GameObject Pause_panal;
    public GameObject Level_Faild;
    public GameObject Level_Complection;
    public GameObject Enemy_Bar;
    public int killed_Enemy;
    public GameObject Env;
    public GameObject Enemys;
    private GameObject Btn_Up;
    private GameObject Btn_Down;
    private GameObject Btn_a;
    private GameObject Btn_s;
    private GameObject Btn_w;
    private GameObject Btn_d;
    private GameObject Btn_Zoom;
    private GameObject Btn_Fire;
    private GameObject Btn_Slider;

    public int game_time;
    public bool gamestop;
	bool player_On;
    void Awake()
    {      
        Instantiate(Env);
    }
    void Start()
    {
        // GameObject.Find returns only active objects, so each button is looked up here before it
        // is deactivated below; later code reaches the buttons only through these fields.
        Btn_Up = GameObject.Find("Btn_Up");
        Btn_Down = GameObject.Find("Btn_Down");
        Btn_a = GameObject.Find("Btn_a");
        Btn_s = GameObject.Find("Btn_s");
        Btn_w = GameObject.Find("Btn_w");
        Btn_d = GameObject.Find("Btn_d");
        Btn_Zoom = GameObject.Find("Btn_Zoom");
        Btn_Fire = GameObject.Find("Btn_Fire");
        Btn_Slider = GameObject.Find("Btn_Slider");

        Btn_a.SetActive(false);
        Btn_s.SetActive(false);
        Btn_d.SetActive(false);
        Btn_w.SetActive(false);
        Btn_Up.SetActive(false);
        Btn_Down.SetActive(false);
        Btn_Zoom.SetActive(false);
        Btn_Fire.SetActive(false);
        Btn_Slider.SetActive(false);
        Enemy_Bar.GetComponent<Text>().text = killed_Enemy + " / " + Total_Enemy;

        // The level starts frozen until ReSume, Btn_Ok_Click or Objective clears this flag.
        gamestop = true;
        StartCoroutine(Game_time());
        SetScene();
    }
    void SetScene()
    {
        // Level 1 hides the player; level 2 moves the player to Player_Point and parents it to
        // Car_Use; levels 3 and 9 hide the player and set player_On; any other level changes
        // nothing here.
        if (GameManager.Instance.selected_Level == 1)
        {
            Player.SetActive(false);
            GameObject.Find("Change_Control").SetActive(false);
        }
        if (GameManager.Instance.selected_Level == 2)
        {
            GameObject.Find("Change_Control").SetActive(false);
            Player.transform.position = (GameObject.Find("Player_Point").transform.position);
            Player.transform.SetParent(GameObject.Find("Car_Use").transform);
            
        }
        if (GameManager.Instance.selected_Level == 3 || GameManager.Instance.selected_Level == 9)
        {
			player_On = true;
            Player.SetActive(false);
        }
    }

    void Update()
    {
        if (gamestop)// Player in Game Stop
        {
            // With a time scale of 0, the WaitForSeconds in Game_time also stalls, so the
            // countdown pauses along with the game.
            Time.timeScale = 0;

        }
        else // Player in Game start
        {
            Time.timeScale = 1;
        }

        Enemy_Bar.GetComponent<Text>().text = killed_Enemy + " / " + Total_Enemy;

        // This check runs on every frame once the level is won, so the panel, the unlock and the
        // pause are set again each frame.
        if (Enemys.transform.childCount<=0)
        {
            Level_Complection.SetActive(true);
            // Storing false under the next level's key is what Level_Selection reads as unlocked.
            PlayerPrefsX.SetBool("level" + (GameManager.Instance.selected_Level + 1), false);
            if (GameObject.Find("Player_M24_Gun"))
            {
                GameObject.Find("Player_M24_Gun").GetComponent<Gun>().Zooming = false;
            }

            gamestop = true;
           
        }
        GameObject.Find("Txt_Time").GetComponent<Text>().text = "" + game_time;

    }
    IEnumerator Game_time()
    {
        // Example: with game_time 60, the value reads 59 after one second and 0 after 60 seconds,
        // and the level fails when it becomes -1 after 61 seconds.
        yield return new WaitForSeconds(1f);
        game_time = game_time - 1;
        if (game_time < 0)
        {
            Level_Faild.SetActive(true);
            if (GameObject.Find("Player_M24_Gun"))
            {
                GameObject.Find("Player_M24_Gun").GetComponent<Gun>().Zooming = false;
            }
            gamestop = true;
        }

        else
        {
            StartCoroutine(Game_time());
        }

    }

    public  void Heli_Control_On()
    {
        Btn_a.SetActive(true);
        Btn_s.SetActive(true);
        Btn_d.SetActive(true);
        Btn_w.SetActive(true);
        Btn_Up.SetActive(true);
        Btn_Down.SetActive(true);
        FolowCamera.GetComponent<FollowTargetCamera>().enabled = true;
    }

    public void Player_Control_on()
    {
        Btn_a.SetActive(false);
        Btn_s.SetActive(false);
        Btn_d.SetActive(false);
        Btn_w.SetActive(false);
        Btn_Up.SetActive(false);
        Btn_Down.SetActive(false);

        // Moves play from the helicopter to the player on foot: the helicopter and follow camera
        // go off, the shooting controls and enemies come on, and the minimap starts tracking
        // FPSmain.
        Helicopter.SetActive(false);
        Player.SetActive(true);
        FolowCamera.SetActive(false);

        Btn_Zoom.SetActive(true);
        Btn_Fire.SetActive(true);
        Btn_Slider.SetActive(true);
        GameObject.Find("HelicopterSound").SetActive(false);
        GameObject.Find("Parking_Point").SetActive(false);
        Enemys.SetActive(true);
  GameObject.Find("MiniMap").GetComponent<MapCanvasController>().playerTransform=GameObject.Find("FPSmain").transform;
    }
    public void ReSume()
    {
        Pause_panal.SetActive(false);
        gamestop = false;
        Player.GetComponent<CharacterController>().enabled = true;
    }

    public void ReStart()
    {
        // ReStart and Exit share this counter, so consecutive calls from either one swap between
        // the two ad sources.
        if (Counter == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();

            }
            Counter = 1;


        }
        else if (Counter == 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
            Counter = 0;
        }

        // Clearing the flag only changes timeScale in a frame where Update runs; the menu scenes
        // force timeScale to 1 themselves.
        gamestop = false;


        Application.LoadLevel("Level_Selection");
    }

   public void Exit()
    {
        if (Counter == 0)
        {

            if (Advertisement.IsReady())
            {
                Advertisement.Show();

            }
            Counter = 1;


        }
        else if (Counter == 1)
        {
            GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().ShowInterstitial();
            Counter = 0;
        }
        gamestop = false;
        Application.LoadLevel("MainMenu");
        print("Exit");
    }

    public void Show_Pause_panal()
    {
        Pause_panal.SetActive(true);
        if (GameObject.Find("Player_M24_Gun"))
        {
            GameObject.Find("Player_M24_Gun").GetComponent<Gun>().Zooming = false;
        }

        gamestop = true;
    }

    public void Btn_Ok_Click()
    {
        gamestop = false;
        GameObject.Find("Panel_Obj").SetActive(false);
    }

    public void Objective()
    {
        gamestop = false;
        GameObject.Find("Obj_Panel").SetActive(false);
    }
}

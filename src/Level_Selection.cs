/*
 * Sets up the level selection screen and loads the chosen level. A level is unlocked when its
 * PlayerPrefsX key is stored as false, which GamePlay writes when the level before it is
 * completed. An unlocked level has its lock hidden and its button collider enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class Level_Selection : MonoBehaviour {


    public static int Counter;

    // Use this for initialization
    void Start () {
        StartCoroutine(Set_Scene());
    }

    // Update is called once per frame
    void Update () {
        // Forces normal time on every frame, since the gameplay scene may have left Time.timeScale
        // at 0.
        Time.timeScale = 1;
    }
    IEnumerator Set_Scene()
    {
        yield return new WaitForSeconds(0f);
        // Unset keys default to true, so a level stays locked until something writes its key as
        // false.
        if (!PlayerPrefsX.GetBool("level2", true))
        {
             lockCheck(2);
             
        }
        if (!PlayerPrefsX.GetBool("level3", true))
        {
                lockCheck(3);

        }
        if (!PlayerPrefsX.GetBool("level4", true))
        {
                lockCheck(4);

        }
        if (!PlayerPrefsX.GetBool("level5", true))
        {
                lockCheck(5);

        }
        if (!PlayerPrefsX.GetBool("level6", true))
        {
                lockCheck(6);

        }
        if (!PlayerPrefsX.GetBool("level7", true))
        {
                lockCheck(7);

        }
        if (!PlayerPrefsX.GetBool("level8", true))
        {
                lockCheck(8);

        }
        if (!PlayerPrefsX.GetBool("level9", true))
        {
                lockCheck(9);

        }
        if (!PlayerPrefsX.GetBool("level10", true))
        {
                lockCheck(10);

            }

    }
    void lockCheck(int i){
     GameObject   L = GameObject.Find("Lock"+i);
        // The clickable collider sits on the lock's parent, so enabling it makes the level button
        // selectable.
        L.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
        L.SetActive(false);
        }

    public IEnumerator Select_Level(GameObject gm)
    {
        GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Loading").GetComponent<BoxCollider>().enabled = true;
            // This wait runs on scaled time, which Update keeps at 1.
            yield return new WaitForSeconds(0.9f);
        // The button's tag holds the level number, so tag "7" loads scene Level7; int.Parse throws
        // on a tag that is not numeric.
        GameManager.Instance.selected_Level = (int.Parse(gm.tag));
        Application.LoadLevel("Level" + GameManager.Instance.selected_Level);
        print("Select_Level");
      
		

    }

    void Goto_MainMenu()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();

        }
        GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled = true;
        GameObject.Find("Loading").GetComponent<BoxCollider>().enabled = true;
        Application.LoadLevel("MainMenu");
    }


}

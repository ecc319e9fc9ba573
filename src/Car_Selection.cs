/*
 * Shows one car at a time from the children of Cars, chosen by the static Car_Number, which keeps
 * its value when the scene reloads. Start hides every child, then spins the chosen car, drops it
 * into place and moves the Mask object to a height set for that car. The next and back handlers
 * step Car_Number with wraparound and reload the current scene, so Start rebuilds the display
 * instead of it being updated in place.
 */
using UnityEngine;
using System.Collections;

public class Car_Selection : MonoBehaviour
{

    public GameObject Cars;
   public  GameObject controll_Selection;
    /// <summary>
    /// Static, so the choice survives reloading this scene; the handlers keep it between 0 and 2.
    /// </summary>
    public static int Car_Number = 0;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SetScene());
    }
    IEnumerator SetScene()
    {
        for (int i = 0; i < Cars.transform.childCount; i++)
        {
            Cars.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Car_Number must be below the child count of Cars, or GetChild throws.
        Cars.transform.GetChild(Car_Number).gameObject.SetActive(true);
        iTween.RotateTo(Cars.transform.GetChild(Car_Number).gameObject, iTween.Hash("y", 9999, "speed", 20, "EaseType", iTween.EaseType.linear, "Looptype", iTween.LoopType.loop));

        iTween.MoveTo(Cars.transform.GetChild(Car_Number).gameObject, iTween.Hash("y", -1, "time", 1, "EaseType", iTween.EaseType.easeOutBack));
        // Even a zero wait suspends the coroutine until a later frame before Mask moves.
        yield return new WaitForSeconds(0.0f);
        // Car 0 lowers Mask to -3.4, car 1 to -3.2 and car 2 to -3; any other value leaves Mask
        // where it is.
        switch (Car_Number)
        {
            case 0:
                iTween.MoveTo(GameObject.Find("Mask"), iTween.Hash("y", -3.4, "time", 1, "EaseType", iTween.EaseType.linear));
                break;
            case 1:
                iTween.MoveTo(GameObject.Find("Mask"), iTween.Hash("y", -3.2, "time", 1, "EaseType", iTween.EaseType.linear));
                break;
            case 2:
                iTween.MoveTo(GameObject.Find("Mask"), iTween.Hash("y", -3, "time", 1, "EaseType", iTween.EaseType.linear));
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void Btn_Next_Click() // Cars Selection
    {
        // Example: at 2, the increment gives 3, which wraps to 0.
        if (++Car_Number > 2)
        {
            Car_Number = 0;
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);

        }

    }
    void Btn_Back_Click() // Car SelcTion
    {
        if (--Car_Number < 0)
        {
            Car_Number = 2;
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel);

        }
    }
    void Select_Car(GameObject gm)
    {
        Application.LoadLevel("Level_Selection");
    }
    void Goto_MainMenu()
    {
        Application.LoadLevel("MainMenu");
    }
    void Setting()
    {
        controll_Selection.SetActive(true);
    }
}

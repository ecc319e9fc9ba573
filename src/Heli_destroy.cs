/*
 * Treats any trigger contact other than the parking point as a crash. It shows particles, plays a
 * sound and makes the parent's rigidbody kinematic, which stops physics from moving it. Three
 * scaled seconds later it shows GamePlay's failure panel and pauses the game.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Heli_destroy : MonoBehaviour {

    public GameObject Particals;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (!other.gameObject.name.Equals("Parking_Point"))
        {
            Particals.SetActive(true);
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.transform.parent.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            Invoke("GameEnd", 3f);
        }
    }

    void GameEnd()
    {
        GameObject.Find("GamePlay").GetComponent<GamePlay>().Level_Faild.SetActive(true);
        GameObject.Find("GamePlay").GetComponent<GamePlay>().gamestop = true;
    }
}

/*
 * When the object named Helicopter touches this person, the helicopter controls are turned on and
 * this person is destroyed.
 */
using UnityEngine;

public class Human : MonoBehaviour {

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("Helicopter"))
        {
            GameObject.Find("GamePlay").GetComponent<GamePlay>().Heli_Control_On();

            Destroy(gameObject);
        }
    }
}

using UnityEngine;

public class Heli : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Only a trigger named exactly "Parking_Point" hands control from the helicopter to the
    /// player.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        print("OnTriggerEnter " + other.gameObject.name);
        if (other.gameObject.name.Equals("Parking_Point"))
        {
            print(other.gameObject.name);
            //Parking Point
            GameObject.Find("GamePlay").GetComponent<GamePlay>().Player_Control_on();


        }
    }
}

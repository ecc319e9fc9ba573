using UnityEngine;

public class Zoom : MonoBehaviour {
    public GameObject Target;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
      // The slider value is truncated to int every frame, so 2.9 gives zoom index 2.
      Target.GetComponent<Gun>().IndexZoom=(int)  gameObject.GetComponent<UnityEngine.UI.Slider>().value;
	}
}

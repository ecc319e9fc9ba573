/*
 * Turns a held UI press into a value that ramps between 0 and 1 at sensitivity per second: with 5,
 * a press reaches 1 after 0.2 seconds, and a release falls back at the same rate.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Click_Sensitivity : MonoBehaviour, IPointerDownHandler,IPointerUpHandler {

    public float input;
    bool pressing;
    public float sensitivity = 5;

    public void OnPointerDown(PointerEventData eventData)
    {
        pressing = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }
    void Update()
    {
        if (pressing) input += Time.deltaTime * sensitivity;
        else input -= Time.deltaTime * sensitivity;
        if (input < 0) input = 0;
        if (input > 1) input = 1;
    }
}

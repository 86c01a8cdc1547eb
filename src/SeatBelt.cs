/*
 * On click, sets Constants.seatbelt, switches every button state to the seatbelthover sprite,
 * saves setbeltstatus as 1, and destroys the object tagged Warning.
 */
using UnityEngine;

public class SeatBelt : MonoBehaviour
{
    GameObject des;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnClick()
    {
        
            Constants.seatbelt = true;
            ChangeSeatBeltStatus();
            Destroy(GameObject.FindWithTag("Warning"));
       
    }
    void ChangeSeatBeltStatus()
    {
        gameObject.GetComponentInChildren<UISprite>().spriteName = "seatbelthover";
        gameObject.GetComponent<UIImageButton>().normalSprite = ("seatbelthover");
        gameObject.GetComponent<UIImageButton>().hoverSprite = ("seatbelthover");
        gameObject.GetComponent<UIImageButton>().pressedSprite = ("seatbelthover");
        PlayerPrefs.SetInt("setbeltstatus", 1);
    }
}

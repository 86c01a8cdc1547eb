using UnityEngine;

public class StartGame : MonoBehaviour 
{

	// Use this for initialization
    void Start()
    {
        if (!GameObject.FindGameObjectWithTag("AdsManager"))
        {
			Instantiate(Resources.Load("AdsManager"));
        }
    }
    
	// Update is called once per frame
	void Update ()
    {
	
	}
}

/*
 * Builds and starts a driving scene: Awake loads the chosen car and level prefabs from Resources
 * using the CurrentCar and CurrentLevel prefs. Start then resets the shared static Constants flags
 * and inputs, places the player for the level, applies the music setting, and triggers the rate
 * and ad prompts. Each frame, Update watches the player's speed while the seatbelt flag is off.
 * ShowWarning and the delayed DisplayWarningText turn that into up to two warnings and then a game
 * over. Constants.warningStatus and warningCounter tie these calls together so only one warning is
 * pending at a time.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	private GameObject player;
	/// <summary>
	/// Counts the warnings scheduled in this scene and is reset in Start; the third one ends the
	/// game instead of warning.
	/// </summary>
	private int warningCounter;
	private GameObject hudmenu;

	void Awake () {
		// This runs in Awake so the car and level objects exist before Start looks up the Player
		// tag and moves it.
		InitializeCar ();
		InitializeLevel ();
	}
	
	void Start () {
		// Constants fields are static and outlive a scene reload, so every flag and input is set
		// back here each time the scene starts.
		Constants.seatbelt = false;
		Constants.isParkingComplete = false;
		Constants.isGameOver = false;
		Constants.isGamePause = false;
		Constants.steeringInput = 0;
		Constants.reverseInput = 0;
		Constants.brakeInput = 0;
		Constants.gearInput = 1;
		Constants.accelInput = 0;
		Constants.warningStatus = false;
		Constants.GameOverReason = 0;
		Constants.GameStartTime = 0;
		warningCounter = 0;
		
		player = GameObject.FindGameObjectWithTag ("Player");
		hudmenu = GameObject.FindGameObjectWithTag ("HudMenu");
		SetCarPosition ();
		InstanstiateDescriptionPopup ();
		
		// AudioListener.volume is global, so it is restored to full first; otherwise a mute from
		// an earlier scene would stay in effect.
		AudioListener.volume = 1;
		// MusicStatus 1 means muted, as the main menu's music button keeps it; the default 0 keeps full
		// volume.
		if (PlayerPrefs.GetInt ("MusicStatus", 0) == 1) {
			AudioListener.volume = 0;
		}
		
		CheckForRateUs ();
		LoadAds ();
	}
	
	void Update () {
		if (!Constants.seatbelt) {
			// A speed above 3 units per second with no seatbelt asks for a warning; ShowWarning
			// ignores repeat calls while one is pending.
			if (player.rigidbody.velocity.magnitude > 3) {
				ShowWarning();
			}
		}
	}
	
	private void InitializeCar(){
		// CurrentCar is zero-based here, so 0 loads "Cars/Car01".
		Instantiate (Resources.Load ("Cars/Car0" + (PlayerPrefs.GetInt ("CurrentCar", 0) + 1) ));
	}
	
	private void InitializeLevel(){
		// Unlike the car, the level number is used as is: level 3 loads "Levels/Level03".
		Instantiate (Resources.Load ("Levels/Level0" + PlayerPrefs.GetInt ("CurrentLevel", 0) ));
	}
	
	private void SetCarPosition(){
		// Levels 1 to 20 each get a fixed spawn point and yaw; any other value leaves the car
		// where its prefab put it.
		switch (PlayerPrefs.GetInt ("CurrentLevel", 0)) {
		case 1:
			player.transform.position = new Vector3(-119.63f, -9.838316f, -275.88f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		case 2:
			player.transform.position = new Vector3(-128.69f, -9.838316f, -271.39f);
			player.transform.eulerAngles = new Vector3(0,90,0);
			break;
		case 3:
			player.transform.position = new Vector3(-110.0f, -9.838316f, -274f);
			player.transform.eulerAngles = new Vector3(0,90,0);
			break;
		case 4:
			player.transform.position = new Vector3(-117.84f, -8.56f, -175.06f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 5:
			player.transform.position = new Vector3(-116f, -9.838316f, -236.9f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		case 6:
			player.transform.position = new Vector3(-118.0f, -8.6f, -152.0f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 7:
			player.transform.position = new Vector3(-78.54f, -8.6f, 33.62f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 8:
			player.transform.position = new Vector3(-107.7f,-8.6f, -72.65f);
			player.transform.eulerAngles = new Vector3(0,270,0);
			break;
		case 9:
			player.transform.position = new Vector3(-14.55f,-8.6f,-42.33f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		case 10:
			player.transform.position = new Vector3(-101.1f,-8.6f,-169.3f);
			player.transform.eulerAngles = new Vector3(0,270,0);
			break;
		case 11:
			player.transform.position = new Vector3(33.46f,-8.6f,-16.68f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 12:
			player.transform.position = new Vector3(33.5f,-8.6f,-94.6f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 13:
			player.transform.position = new Vector3(-119.0f,-9.838316f,-262.04f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		case 14:
			player.transform.position = new Vector3(3.0f,-8.6f,-169.23f);
			player.transform.eulerAngles = new Vector3(0,270,0);
			break;
		case 15:
			player.transform.position = new Vector3(-119.4f,-9.838316f,-270f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		case 16:
			player.transform.position = new Vector3(-50.75f,-8.6f,7.8f);
			player.transform.eulerAngles = new Vector3(0,270,0);
			break;
		case 17:
			player.transform.position = new Vector3(-78.71f,-8.6f,34.84f);
			player.transform.eulerAngles = new Vector3(0,180,0);
			break;
		case 18:
			player.transform.position = new Vector3(43f,-8.6f,-105.19f);
			player.transform.eulerAngles = new Vector3(0,90,0);
			break;
		case 19:
			player.transform.position = new Vector3(33.71f,-8.6f,-105.19f);
			player.transform.eulerAngles = new Vector3(0,-180,0);
			break;
		case 20:
			player.transform.position = new Vector3(-115.0f,-9.838316f,-232.4f);
			player.transform.eulerAngles = new Vector3(0,0,0);
			break;
		default :
			break;
		}
	}

	private void ShowWarning(){
		if (!Constants.warningStatus) {
			if(!Constants.seatbelt){
				// This is set before the one-second Invoke so later frames don't schedule more
				// calls.
				Constants.warningStatus = true;
				warningCounter++;
				Invoke ("DisplayWarningText", 1f);
			}
		}
	}
	
	private void DisplayWarningText(){
		// If the seatbelt was fastened during the delay, no warning is shown.
		if (Constants.seatbelt) {
			return;
		}
		// warningCounter reaches 3 on the third warning: calls 1 and 2 show the Warning prefab,
		// the third ends the game with reason 3, and setting seatbelt stops Update from warning
		// again.
		if (warningCounter > 2) {
			player.GetComponent<MyCarControl> ().GameOver ();
			Constants.seatbelt = true;
			Constants.GameOverReason = 3;
		} else {
			Instantiate (Resources.Load ("Warning"));
			// The warning is shown, so the next one can be scheduled.
			Constants.warningStatus = false;
		}
	}

	private void HideEveryThing(){
		// FindGameObjectWithTag returns null when no active HudMenu-tagged object exists, so both
		// toggles check first.
		if (hudmenu != null) {
			hudmenu.SetActive(false);
		}
	}
	
	private void ShowEveryThing(){
		if (hudmenu != null) {
			hudmenu.SetActive(true);
		}
	}

	private void CheckForRateUs(){
		// The prompt shows only while RateUsStatus is 0 and on even levels: level 4 shows it,
		// level 3 does not.
		if (PlayerPrefs.GetInt ("RateUsStatus", 0) == 0 && PlayerPrefs.GetInt ("CurrentLevel", 0) % 2 == 0) {
			Instantiate(Resources.Load("Menu/RateUsMenu"));
		}
	}
	
	private void InstanstiateDescriptionPopup(){
		Instantiate (Resources.Load ("Description"));
	}
	
	private void LoadAds(){
		// Ads are requested only on Android, by a message to the object tagged AdsManager.
		if (Application.platform == RuntimePlatform.Android) {
			GameObject.FindGameObjectWithTag("AdsManager").SendMessage("LoadInstertitials");
		}
	}
}

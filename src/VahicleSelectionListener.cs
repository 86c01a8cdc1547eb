/*
 * Drives a car-selection menu: the first four children of the CarsCollection object are car models
 * and the next four are their parameter panels, and all of them are hidden at start. The saved
 * CurrentCar picks which pair is shown, and the left and right buttons step it, wrapping between 0
 * and 3. Each change checks the car's lock against UnlockedLevels, which toggles a lock panel and
 * the shared permission flag that NextButton needs. Back and Next destroy the selection menu and
 * spawn another menu prefab.
 */
using UnityEngine;

public class VahicleSelectionListener : MonoBehaviour 
{
	
	public Transform[] cars;
	public Transform[] carParameters;
	private Transform carsCollection;
	private Transform lockPanel;
	// Use this for initialization
	void Start () 
	{
		carsCollection = GameObject.FindGameObjectWithTag ("CarsCollection").transform;
		// Child order in CarsCollection matters: children 0 to 3 must be cars and 4 to 7 their
		// matching parameter panels, with the same position for each car.
		cars = new Transform[4];
		cars [0] = carsCollection.GetChild (0);
		cars [1] = carsCollection.GetChild (1);
		cars [2] = carsCollection.GetChild (2);
		cars [3] = carsCollection.GetChild (3);
		carParameters = new Transform[4];
		carParameters [0] = carsCollection.GetChild (4);
		carParameters [1] = carsCollection.GetChild (5);
		carParameters [2] = carsCollection.GetChild (6);
		carParameters [3] = carsCollection.GetChild (7);
		cars [0].gameObject.SetActive (false);
		cars [1].gameObject.SetActive (false);
		cars [2].gameObject.SetActive (false);
		cars [3].gameObject.SetActive (false);
		carParameters [0].gameObject.SetActive (false);
		carParameters [1].gameObject.SetActive (false);
		carParameters [2].gameObject.SetActive (false);
		carParameters [3].gameObject.SetActive (false);
		lockPanel = GameObject.FindGameObjectWithTag ("lockpanel").transform;
		SetCars ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnClick()
	{

		switch(gameObject.name)
		{
			case "LeftButton":
				// Hides the current pair before the index changes, so SetCars shows only the new
				// pair.
				carParameters[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(false);
				cars[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(false);
				PlayerPrefs.SetInt("CurrentCar",PlayerPrefs.GetInt("CurrentCar",0)-1);
				// Wraps below zero, so pressing left on car 0 goes to car 3.
				if(PlayerPrefs.GetInt("CurrentCar",0)<0)
				{
					PlayerPrefs.SetInt("CurrentCar",3);
				}
				SetCars();
				break;
			case "RightButton":
				carParameters[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(false);
				cars[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(false);
				PlayerPrefs.SetInt("CurrentCar",PlayerPrefs.GetInt("CurrentCar",0)+1);
				if(PlayerPrefs.GetInt("CurrentCar",0)>3)
				{
					PlayerPrefs.SetInt("CurrentCar",0);
				}
				SetCars();
				break;
			case "BackButton":
				InitializeMenu();
				break;
			case "NextButton":
				// CheckForCarUnlock sets this flag for the shown car; while that car is locked,
				// the click does nothing.
				if(Constants.permisionToGetCar)
				{
					InitializeLevelMenu();
				}
				break;
				
			default:break;

		}
	}

	void InitializeMenu()
	{

		carParameters[0].gameObject.SetActive(false);
		carParameters[1].gameObject.SetActive(false);
		carParameters[2].gameObject.SetActive(false);
		carParameters[3].gameObject.SetActive(false);
		
		Destroy(GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
		Instantiate (Resources.Load ("Menu/MainMenu"));
	}

	void InitializeLevelMenu()
	{
		carParameters[0].gameObject.SetActive(false);
		carParameters[1].gameObject.SetActive(false);
		carParameters[2].gameObject.SetActive(false);
		carParameters[3].gameObject.SetActive(false);
		
		Destroy (GameObject.FindGameObjectWithTag("VahicleSelection").gameObject);
		Instantiate (Resources.Load ("Menu/LevelSelection"));
	}
	
	void SetCars()
	{
	
		// CurrentCar must be 0 to 3, because it indexes both arrays directly.
		cars[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(true);

		carParameters[PlayerPrefs.GetInt("CurrentCar",0)].gameObject.SetActive(true);
		CheckForCarUnlock ();
	}

	void CheckForCarUnlock()
	{

		// Car 0 is always available; cars 1, 2 and 3 need more than 3, 7 and 12 unlocked levels,
		// so 4 unlocked levels free car 1.
		if (PlayerPrefs.GetInt ("CurrentCar", 0) == 0) 
		{
			lockPanel.GetComponent<UIPanel>().enabled=false;
			Constants.permisionToGetCar=true;

		}else if(PlayerPrefs.GetInt ("CurrentCar", 0) == 1)
		{
			if(PlayerPrefs.GetInt ("UnlockedLevels", 0) >3)
			{
				lockPanel.GetComponent<UIPanel>().enabled=false;
				Constants.permisionToGetCar=true;
			}else
			{
				lockPanel.GetComponent<UIPanel>().enabled=true;
				// The label text is set only when locking; unlocking just disables the panel.
				lockPanel.GetComponentInChildren<UILabel>().text="Unlock After 4th Level";
				Constants.permisionToGetCar=false;
			}


		}else if(PlayerPrefs.GetInt ("CurrentCar", 0) == 2)
		{
			if(PlayerPrefs.GetInt ("UnlockedLevels", 0) >7)
			{
				lockPanel.GetComponent<UIPanel>().enabled=false;
				Constants.permisionToGetCar=true;
			}else
			{
				lockPanel.GetComponent<UIPanel>().enabled=true;
				lockPanel.GetComponentInChildren<UILabel>().text="Unlock After 8th Level";
				Constants.permisionToGetCar=false;
			}


		}else if(PlayerPrefs.GetInt ("CurrentCar", 0) == 3)
		{
			if(PlayerPrefs.GetInt ("UnlockedLevels", 0) >12)
			{
				lockPanel.GetComponent<UIPanel>().enabled=false;
				Constants.permisionToGetCar=true;
			}else
			{
				lockPanel.GetComponent<UIPanel>().enabled=true;
				lockPanel.GetComponentInChildren<UILabel>().text="Unlock After 13th Level";
				Constants.permisionToGetCar=false;
			}


		}

	}

}

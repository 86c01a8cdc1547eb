/*
 * Handles clicks on menu buttons and picks the action by the game object's name. At start, a
 * NextButton shows the car-unlock popup after levels 4, 8 or 13 and may raise the unlocked-level
 * count, and a RestartButton hides the game manager's items. Clicks pause or resume through a
 * shared pause flag and the time scale, destroy whichever menu is open, set the shared scene index
 * and spawn the loading prefab. On Android, ad requests go to the ads manager by message.
 */
using UnityEngine;

public class SubMenuListener : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		if(gameObject.name == "NextButton")
		{
			if(PlayerPrefs.GetInt("CurrentLevel",0)==4 || PlayerPrefs.GetInt("CurrentLevel",0)==8 || PlayerPrefs.GetInt("CurrentLevel",0)==13)
			{
				GameObject.FindGameObjectWithTag("CarUnlockPopUp").transform.GetComponent<UISprite>().enabled=true;			
			}

			// Raises the count by exactly one, so UnlockedLevels 2 with CurrentLevel 5 becomes 3,
			// not 5; this runs each time a NextButton starts.
			if(PlayerPrefs.GetInt("UnlockedLevels",0)<PlayerPrefs.GetInt("CurrentLevel",0))
			{
				PlayerPrefs.SetInt("UnlockedLevels",PlayerPrefs.GetInt("UnlockedLevels",0)+1);
			}
		}

		if(gameObject.name == "RestartButton")
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnClick()
	{
		switch(gameObject.name)
		{
		case "ResumeButton":
				Constants.isGamePause=false;
				// Restores time scale 1 because PauseButton set it to 0, which freezes time-based
				// updates.
				Time.timeScale=1;
				Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
				Resources.UnloadUnusedAssets();
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("ShowEveryThing");

				if(Application.platform == RuntimePlatform.Android)
				{
					GameObject.FindGameObjectWithTag("AdsManager").SendMessage("RequestInterstitial");
				}
				break;

		case "PauseButton":
				Constants.isGamePause=true;
				Time.timeScale=0;
				GameObject.FindGameObjectWithTag("GameManager").SendMessage("HideEveryThing");
				// The pause menu prefab is loaded from Resources and spawned; ResumeButton later
				// finds it by its PauseMenu tag and destroys it.
				Instantiate (Resources.Load ("Menu/PauseMenu"));
				break;

		case "RestartButton":
				// Ads are requested before the scene change is queued; off Android ShowAds does
				// nothing.
				ShowAds();
				RestartGame();
				break;

		case "MenuButton":
				ShowAds();
				InitializeMainMenu();
				break;

		case "NextButton":
				ShowAds();
				LoadNextLevel();
				break;

		case "LikeButton":
				Like();
				break;

		case "DisLikeButton":
				DisLike();
				break;
		default:break;

		}
		
	}

	void Like()
	{
		Application.OpenURL("market://details?id=com.example.app");
		// Both rate choices store the same status value and remove the rate menu.
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	void DisLike()
	{
		PlayerPrefs.SetInt("RateUsStatus",10);
		Destroy(GameObject.FindGameObjectWithTag("RateUsMenu").gameObject);
	}

	void RestartGame()
	{
		Constants.isGamePause=false;
		Time.timeScale=1;
		// Only the first menu found, checked in the order pause, level complete, game over, is
		// destroyed.
		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null)
		{
		    Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}

		Resources.UnloadUnusedAssets();
		// Restart sets the shared scene index to 1, the same value LoadNextLevel uses, while the
		// main menu uses 0.
		Constants.scenetoload=1;
		Instantiate (Resources.Load ("Menu/Loading"));

	}

	void InitializeMainMenu()
	{
		Constants.isGamePause=false;
		Time.timeScale=1;
		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();
		Constants.scenetoload=0;
		Instantiate (Resources.Load ("Menu/Loading"));

	}

	void LoadNextLevel()
	{

		// Unlike the restart and main menu paths, this leaves Constants.isGamePause unchanged.
		Time.timeScale=1;
		
		if(GameObject.FindGameObjectWithTag("PauseMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("PauseMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("LevelCompleteMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("LevelCompleteMenu").gameObject);
		}
		else if(GameObject.FindGameObjectWithTag("GameOverMenu")!=null)
		{
			Destroy(GameObject.FindGameObjectWithTag("GameOverMenu").gameObject);
		}
		
		Resources.UnloadUnusedAssets();
		
		// Advances the level and wraps past 20 back to 1, so level 20 becomes 21 and then 1.
		PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel",0) + 1);
		if( PlayerPrefs.GetInt("CurrentLevel",0)> 20)
		{
			PlayerPrefs.SetInt("CurrentLevel",1);		
		}

		Constants.scenetoload=1;
		Instantiate (Resources.Load ("Menu/Loading"));
	}

	void ShowAds()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			GameObject.FindGameObjectWithTag("AdsManager").SendMessage("ShowInterstitial");
		}

	}
}

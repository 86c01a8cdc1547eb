/*
 * Counts down the current level's time limit and shows it as minutes, seconds and hundredths. When
 * less than one second is left, the player gets a GameOver message and the reason code is set to
 * 2.
 */
using UnityEngine;


public class Timer : MonoBehaviour 
{

	private float  minutes;
	private float seconds;
	private float fraction;
	private bool isTimeUp;
	private int currentLevelTime;

	public GameObject timerLabel;

	private UILabel timerText;
	// Use this for initialization
	void Start () 
	{
		isTimeUp = false;

		// Levels are numbered from 1, so the array index is CurrentLevel minus 1; CurrentLevel
		// must be at least 1.
		currentLevelTime= Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevel",0)-1];
		
		timerText = timerLabel.GetComponent<UILabel> ();
	}
	
	void FixedUpdate () 
	{

	}

	void Update()
	{
		if (!Constants.isGameOver && !Constants.isParkingComplete && !Constants.isGamePause && !isTimeUp) 
		{
			CountDown ();
			if(Constants.GameStartTime <1) 
			{	
				GameObject.FindGameObjectWithTag ("Player").gameObject.SendMessage("GameOver");	
				timerLabel.GetComponent<UILabel> ().text = string.Format ("{0:00}:{1:00}:{2:00}", 0, 0, 0);
				isTimeUp =true;
				Constants.GameOverReason=2;
			}
		}
	}

	void CountDown()
	{
		// Remaining time is the limit minus the seconds since the level loaded; with a limit of
		// 90, it is 60 at 30 s.
		Constants.GameStartTime =  Mathf.Abs(Time.timeSinceLevelLoad-currentLevelTime);
		minutes = Mathf.FloorToInt (Constants.GameStartTime / 60F);
		seconds = Mathf.FloorToInt (Constants.GameStartTime % 60F);
		fraction = Mathf.FloorToInt ((Constants.GameStartTime * 100) % 100);
		timerText.text= string.Format("{0:00}:{1:00}:{2:00}", minutes, seconds, fraction);
	}
}

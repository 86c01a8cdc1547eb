using UnityEngine;

/// <summary>
/// Game state that the scripts share as static fields. They keep their values across scene loads, so
/// GameManager resets the session's ones at every game start.
/// </summary>
public class Constants
{
	public static bool seatbelt;
	public static bool isParkingComplete;
	public static bool isGameOver;
	public static bool isGamePause;
	public static bool warningStatus;
	public static bool permisionToGetCar;

	// Written by InputControls and Steering, read by MyCarControl. gearInput is 1 forward, -1 reverse.
	public static float accelInput;
	public static float brakeInput;
	public static float reverseInput;
	public static float steeringInput;
	public static int gearInput = 1;

	// 1 accident, 2 time out, 3 traffic rule (driving unbelted).
	public static int GameOverReason;
	// Seconds left in the level, counted down by Timer.
	public static float GameStartTime;
	public static int selectedLevel;
	public static int scenetoload;
	public static int totalParkings;

	public static int[] starsPerLevel = new int[20];
	// Seconds allowed for each of the 20 levels.
	public static int[] timePerLevel = { 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90, 90 };
	// Hits each of the 4 cars takes before the game is over.
	public static int[] healthStatus = { 3, 4, 5, 6 };
}

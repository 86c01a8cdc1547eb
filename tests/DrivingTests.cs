/*
 * xUnit scenarios that drive the car with Play's text commands and check what the game exposes:
 * position and heading, brake lights, the gear sprite, the health bar, parking completion and the
 * clear menu. Each scenario begins with Play.Level, and later Run calls in a test build on the
 * position and flags that earlier calls left behind.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	/// From level 1's or level 3's start, a belted straight drive that stops in the (first) lot, the brake
	/// held.
	internal static readonly string[] IntoTheLot = { "click SeatBelt", "press Accel", "wait 2.1", "release Accel", "press Brake", "wait 1.5" };

	/// <summary>
	/// This is looked up afresh on every read, so a level loaded later in the same test gives that
	/// level's car, not the first one.
	/// </summary>
	static Transform Car { get { return GameObject.FindGameObjectWithTag ("Player").transform; } }

	[Fact]
	public void J11_AccelBrakeAndGearDriveTheCar ()
	{
		Play.Level (1);
		float start = Car.position.z;
		Play.Run ("press Accel", "wait 1", "release Accel", "press Brake");
		Assert.True (Car.position.z > start + 1);
		Assert.True (Play.Any ("LeftBrakeLight").GetComponent<Light> ().enabled);
		Play.Run ("wait 1", "release Brake");
		// The check is for exact zero: one second of held brake must stop the car fully, not just
		// slow it.
		Assert.Equal (0, Car.rigidbody.velocity.magnitude);
		Assert.False (Play.Any ("RightBrakeLight").GetComponent<Light> ().enabled);
		float stop = Car.position.z;
		// One click of the gear button selects reverse (sprite gearR), so the same accelerator now
		// lowers z.
		Play.Run ("click GearButton", "press Accel", "wait 1");
		Assert.Equal ("gearR", Play.Get<UISprite> ("GearButtonSprite").spriteName);
		Assert.True (Car.position.z < stop - 1);

		// In editor mode the Vertical axis drives the car, so a value of 1 moves it forward as the
		// pedal did.
		Play.Level (1, true);
		Play.Run ("key Vertical 1", "wait 1");
		Assert.True (Car.position.z > start + 1);
	}

	[Fact]
	public void J12_TheWheelTurnsTheCarIsClampedAndSpringsBack ()
	{
		Play.Level (1);
		Steering wheel = Play.Get<Steering> ("SteeringWheel");
		// Around the wheel's centre (208, 180) clockwise, one and a half turns.
		Play.Run ("click SeatBelt", "press Accel", "down 208 300", "move 328 180", "move 209 60", "move 88 180", "move 207 300", "move 328 180", "move 209 60");
		// One and a half clockwise turns are 540 degrees, but the wheel stops at -500, and that
		// full lock gives a steering input of 1.
		Assert.Equal (-500, wheel.GetAngle ());
		Assert.Equal (1, Constants.steeringInput);
		Play.Run ("wait 1");
		Assert.True (Car.eulerAngles.y > 5);
		Play.Run ("up", "wait 1");
		// Once released, the wheel springs back about 200 degrees in the first second. After two
		// more seconds it rests at exactly 0.
		Assert.Equal (-300, wheel.GetAngle (), 0);
		Play.Run ("wait 2");
		Assert.Equal (0, wheel.GetAngle ());

		Play.Level (1, true);
		Play.Run ("key Vertical 1", "key Horizontal -1", "wait 1");
		Assert.True (Car.eulerAngles.y < -5);

		// SteeringType 1 is saved before the level is entered, and with it the on-screen wheel
		// stays inactive. Play.Any still finds it because it also returns inactive objects.
		Play.Start (false);
		PlayerPrefs.SetInt ("SteeringType", 1);
		Play.Run ("click PlayButton", "click NextButton", "click 1", "wait 0.1");
		Assert.False (Play.Any ("Steering").activeSelf);
	}

	[Fact]
	public void J14_OnlyASlowStopInTheLotAtItsAngleClearsTheLevel ()
	{
		Play.Level (1);
		Play.Run (IntoTheLot);
		// Level 1's lot lies straight ahead of the start, so the standard drive clears it.
		Assert.True (Constants.isParkingComplete);
		Assert.True (Play.Shown ("LevelCompleteMenu"));

		Play.Level (3);
		Play.Run (IntoTheLot);
		// In level 3 the first stop only brings up the dual-parking instructions. Releasing the
		// brake and repeating the drive reaches the next lot, and that clears the level.
		Assert.False (Constants.isParkingComplete);
		Assert.True (Play.Shown ("dualparkinginstructions"));
		Assert.False (Play.Shown ("parking01"));
		Play.Run ("release Brake");
		Play.Run (IntoTheLot);
		Assert.True (Constants.isParkingComplete);

		Play.Level (1);
		Play.Run ("click SeatBelt", "press Accel", "wait 3");
		// Three seconds of throttle with no brake carry the car beyond z -255.88, and a pass like
		// that does not clear the level.
		Assert.True (Car.position.z > -255.88f);
		Assert.False (Constants.isParkingComplete);

		Play.Level (1);
		// The car is turned 180 degrees and reversed in, so it ends within the lot's z range but
		// at the wrong angle, and the level stays open.
		Car.eulerAngles = new Vector3 (0, 180, 0);
		Play.Run ("click GearButton");
		Play.Run (IntoTheLot);
		Assert.InRange (Car.position.z, -257f, -254.8f);
		Assert.False (Constants.isParkingComplete);
	}

	[Fact]
	public void J15_EachHitLowersTheHealthBarAndTheLastEndsTheGame ()
	{
		Play.Level (1);
		UISprite health = Play.Get<UISprite> ("HealthBar");
		// Reversing from the start hits something within three seconds. Each hit takes a third of
		// the bar (1 becomes 2/3) and spawns a Spark clone.
		Play.Run ("click SeatBelt", "click GearButton", "press Accel", "wait 3");
		Assert.Equal (2 / 3f, health.fillAmount, 3);
		Assert.NotNull (Host.Find ("Spark(Clone)"));
		// One second forward and then reverse again gives a second hit at 1/3. The third hit,
		// below, empties the bar and ends the game.
		Play.Run ("click GearButton", "wait 1", "click GearButton", "wait 3");
		Assert.Equal (1 / 3f, health.fillAmount, 3);
		Assert.False (Constants.isGameOver);
		Play.Run ("click GearButton", "wait 1", "click GearButton", "wait 3");
		Assert.True (Constants.isGameOver);
		Play.Run ("wait 2");
		Assert.True (Play.Get<UISprite> ("GotAccident").enabled);
	}

	[Fact]
	public void J18_LevelClearRatesByTimeLeftAndNextUnlocksAndLoadsTheNextLevel ()
	{
		Play.Level (1);
		// Forty seconds are spent first, so less time is left at the clear, and that rates it two
		// stars instead of three. Stars are saved per level, with index 0 holding level 1.
		Play.Run ("wait 40");
		Play.Run (IntoTheLot);
		Assert.True (Play.Any ("Star2").activeSelf);
		Assert.False (Play.Any ("Star3").activeSelf);
		Assert.Equal (2, MyPlayerPrefs.GetIntArray ("starsPerLevel", null)[0]);
		Play.Run ("click NextButton", "wait 0.1");
		// Clearing level 1 raises UnlockedLevels from 0 to 1, and Next makes level 2 current and
		// spawns it.
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevels", 0));
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel", 0));
		Assert.NotNull (Host.Find ("Level02(Clone)"));
	}

	[Fact]
	public void J18_TheClearMenuShowsTheCarUnlockAfterLevel4WrapsAfter20RestartsAndGoesToTheMenu ()
	{
		// The clear is triggered directly by sending ParkingComplete to the car. Level 4's clear
		// shows the car unlock popup, and Restart reloads the same level with the clear menu
		// hidden.
		Play.Level (4);
		Play.Run ("wait 0.5");
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("ParkingComplete");
		Play.Run ("wait 0.1");
		Assert.True (Play.Get<UISprite> ("CarUnlockPopUp").enabled);
		Play.Run ("click RestartButton", "wait 0.1");
		Assert.NotNull (Host.Find ("Level04(Clone)"));
		Assert.False (Play.Shown ("LevelCompleteMenu"));

		GameObject.FindGameObjectWithTag ("Player").SendMessage ("ParkingComplete");
		Play.Run ("click MenuButton", "wait 0.1");
		Assert.True (Play.Shown ("MainMenu"));

		// Level 20's clear shows no unlock popup, and its Next wraps around to level 1.
		Play.Level (20);
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("ParkingComplete");
		Play.Run ("wait 0.1");
		Assert.False (Play.Get<UISprite> ("CarUnlockPopUp").enabled);
		Play.Run ("click NextButton", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel", 0));
		Assert.NotNull (Host.Find ("Level01(Clone)"));
	}
}

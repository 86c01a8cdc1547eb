/*
 * xUnit scenarios for game-wide behaviour: interstitial ads, the starting spawn, seat-belt
 * warnings, pause, the level timer, game over, sound messages and sliding sub-menus. Most checks
 * read either Play's captured console output, where the stubs' Log calls land, or tagged objects
 * through Play.Shown. Several tests trigger a clear by sending ParkingComplete to the Player
 * object instead of driving.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void J4_OnAndroidOneAdsManagerShowsAnInterstitialAfterAClearAndOnRestartNextAndMenu ()
	{
		// The concatenated output spans entering level 1 up to one second after the clear, and it
		// must contain exactly one interstitial.
		string output = Play.Level (1) + Play.Run (DrivingTests.IntoTheLot) + Play.Run ("wait 1");
		Assert.Single (Regex.Matches (output, "Interstitial shown"));
		Assert.Contains ("Interstitial shown", Play.Run ("click RestartButton"));
		Play.Run ("wait 0.1");
		Play.Run (DrivingTests.IntoTheLot);
		Assert.Contains ("Interstitial shown", Play.Run ("click NextButton"));
		Play.Run ("wait 0.1");
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("ParkingComplete");
		Assert.Contains ("Interstitial shown", Play.Run ("click MenuButton", "wait 0.1"));
		Assert.True (Play.Shown ("MainMenu"));
		// After the scene trips through Restart, Next and Menu, exactly one AdsManager object may
		// remain.
		Assert.Single (Engine.Objects, o => o.tag == "AdsManager");

		// Editor mode is not Android, so neither a clear nor a restart shows an interstitial here.
		output = Play.Level (1, true);
		GameObject.FindGameObjectWithTag ("Player").SendMessage ("ParkingComplete");
		output += Play.Run ("wait 1", "click RestartButton");
		Assert.DoesNotContain ("Interstitial", output);
	}

	[Fact]
	public void J9_GameStartSpawnsCarAndLevelPlacesTheCarAndOffersRateUsOnEvenLevels ()
	{
		// The gear is set to -1 beforehand so the test proves that starting a level resets it to
		// forward, 1.
		Constants.gearInput = -1;
		Play.Level (2);
		GameObject car = GameObject.FindGameObjectWithTag ("Player");
		Assert.Equal ("Car01(Clone)", car.name);
		Assert.NotNull (Host.Find ("Level02(Clone)"));
		Assert.NotNull (Host.Find ("Description(Clone)"));
		Assert.Equal (new Vector3 (-128.69f, -9.838316f, -271.39f), car.transform.position);
		Assert.Equal (90, car.transform.eulerAngles.y);
		Assert.Equal (1, Constants.gearInput);
		// Level 2 is even, so the rate-us popup opens, while odd level 3 leaves it closed.
		Assert.True (Play.Shown ("RateUsMenu"));

		Play.Level (3);
		Assert.False (Play.Shown ("RateUsMenu"));
	}

	[Fact]
	public void J13_UnbeltedDrivingWarnsTwiceThenEndsTheGameUnlessTheSeatBeltIsBuckled ()
	{
		Play.Level (1);
		// Driving unbelted, a first Warning clone appears within two seconds and a second one a
		// second later. Three more seconds end the game, and the traffic-rule reason shows two
		// seconds after that.
		Play.Run ("press Accel", "wait 2");
		Assert.Single (Engine.Objects, o => o.name == "Warning(Clone)");
		Play.Run ("wait 1");
		Assert.Equal (2, Engine.Objects.Count (o => o.name == "Warning(Clone)"));
		Assert.False (Constants.isGameOver);
		Play.Run ("wait 3");
		Assert.True (Constants.isGameOver);
		Play.Run ("wait 2");
		Assert.True (Play.Get<UISprite> ("TrafficRule").enabled);

		Play.Level (1);
		// Buckling up after the first warning stops further warnings and the game over, and it
		// swaps the belt button's sprite.
		Play.Run ("press Accel", "wait 2", "click SeatBelt", "wait 5");
		Assert.False (Play.Shown ("Warning"));
		Assert.False (Constants.isGameOver);
		Assert.Equal ("seatbelthover", Play.Get<UIImageButton> ("SeatBelt").normalSprite);
	}

	[Fact]
	public void J19_PauseStopsTheTimerAndTheCarAndResumeRestartAndMenuWorkFromIt ()
	{
		Play.Level (1);
		Transform car = GameObject.FindGameObjectWithTag ("Player").transform;
		UILabel timer = Play.Get<UILabel> ("TimerLabel");
		// While paused, both the car and the timer label must stay unchanged for a full second.
		Play.Run ("press Accel", "wait 1", "click PauseButton");
		Vector3 at = car.position;
		string time = timer.text;
		Play.Run ("wait 1");
		Assert.Equal (at, car.position);
		Assert.Equal (time, timer.text);
		Assert.False (Play.Shown ("HudMenu"));
		// An unhandled SendMessage logs "no receiver", so this proves that Resume reached a
		// handler.
		string output = Play.Run ("click ResumeButton", "wait 0.5");
		Assert.DoesNotContain ("no receiver", output);
		Assert.True (Play.Shown ("HudMenu"));
		Assert.False (Play.Shown ("PauseMenu"));
		Assert.NotEqual (time, timer.text);
		Assert.True (car.position.z > at.z);

		// Restarting from pause must bring timeScale back to 1 and clear the pause flag.
		Play.Run ("click PauseButton", "click RestartButton", "wait 0.1");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Constants.isGamePause);
		Assert.True (Play.Shown ("HudMenu"));
		Play.Run ("click PauseButton", "click MenuButton", "wait 0.1");
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void J16_TimerCountsTheLevelTimeDownAndEndsTheGameWithTimeOut ()
	{
		Play.Level (1);
		Play.Run ("wait 30");
		// Thirty seconds in, the label reads 00:59:xx. Another 59.5 s, 89.5 in all, runs out the
		// clock with GameOverReason 2 and leaves the label at 00:00:00.
		Assert.StartsWith ("00:59:", Play.Get<UILabel> ("TimerLabel").text);
		Assert.False (Constants.isGameOver);
		Play.Run ("wait 59.5");
		Assert.True (Constants.isGameOver);
		Assert.Equal (2, Constants.GameOverReason);
		Assert.Equal ("00:00:00", Play.Any ("TimerLabel").GetComponent<UILabel> ().text);
	}

	[Fact]
	public void J17_GameOverStopsTheCarHidesTheHudAndShowsTheReasonAfterTwoSeconds ()
	{
		Play.Level (1);
		// A saved 3 stars for level 1 must be overwritten with 0 when the level ends by timeout.
		Constants.starsPerLevel[0] = 3;
		string output = Play.Run ("wait 89.5");
		Assert.Contains ("PlayOneShot fail", output);
		// At the timeout the fail sound plays and the car becomes kinematic. The game-over menu
		// waits the two-second delay.
		Assert.True (GameObject.FindGameObjectWithTag ("Player").rigidbody.isKinematic);
		Assert.False (Play.Shown ("HudMenu"));
		Assert.False (Play.Shown ("GameOverMenu"));
		Play.Run ("wait 2");
		Assert.True (Play.Shown ("GameOverMenu"));
		Assert.True (Play.Get<UISprite> ("TimeOut").enabled);
		Assert.False (Play.Get<UISprite> ("GotAccident").enabled);
		Assert.Equal (0, MyPlayerPrefs.GetIntArray ("starsPerLevel", null)[0]);
	}

	[Fact]
	public void J20_SoundManagerPlaysTheClipOfEachMessage ()
	{
		Play.Level (1);
		GameObject camera = GameObject.FindGameObjectWithTag ("MainCamera");
		string[] messages = { "PlayCollisionAudio", "PlayWinningAudio", "PlayFailAudio", "EngineSoundAudio" };
		// Capture collects only the four sends, so the trimmed, non-empty lines must match the
		// clips one for one and in order.
		string output = Play.Capture (() => { foreach (string m in messages) camera.SendMessage (m); });
		Assert.Equal (new[] { "PlayOneShot collision", "PlayOneShot winning", "PlayOneShot fail", "PlayOneShot enginestart" },
			output.Split ('\n').Select (l => l.Trim ()).Where (l => l != ""));
	}

	[Fact]
	public void J21_SubMenusSlideInOnUnscaledTime ()
	{
		Play.Level (1);
		// The timeout comes at about 89.5 s and the fail sub-menu two seconds later, so at 91.5 s
		// it has just started sliding.
		Play.Run ("wait 91.5");
		Transform menu = Host.Find ("FailSubMenu").transform;
		// Setting timeScale to 0 stops scaled time, so the slide can only finish, at y -0.2, on
		// unscaled frame time.
		Time.timeScale = 0;
		Play.Run ("wait 0.5");
		Assert.InRange (menu.position.y, 0f, 1.9f);
		Play.Run ("wait 2");
		Assert.Equal (-0.2f, menu.position.y, 3);
	}
}

/*
 * xUnit scenarios for the screens before play: main menu buttons, music mute, vehicle and level
 * selection, loading, the rate-us popup and a few library types. Each starts the host at scene 0
 * through Play.Start or Play.Level, then clicks named buttons and reads PlayerPrefs, tagged menus
 * or component fields. PlayerPrefs written between Play.Start and the clicks set the saved
 * progress that the menus read when they open.
 */
using System;
using GoogleMobileAds.Api;
using TapjoyUnity;
using TapjoyUnity.Internal;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void J1_PlayClosesTheMainMenuAndOpensVehicleSelection ()
	{
		Play.Start (false, "click PlayButton");
		Assert.False (Play.Shown ("MainMenu"));
		Assert.True (Play.Shown ("VahicleSelection"));
	}

	[Fact]
	public void J2_RateUsAndMoreAppsOpenTheirStoreAddresses ()
	{
		string output = Play.Start (false, "click RateUsButton", "click MoreAppsButton");
		Assert.Contains ("OpenURL market://details?id=com.example.ultimate.driving.school", output);
		Assert.Contains ("OpenURL market://search?q=pub:Example+Studio", output);
	}

	[Fact]
	public void J3_MusicButtonMutesKeepsTheMuteAndRestoresItOnAwakeAndInTheGame ()
	{
		// Muting saves MusicStatus 1 and sets the volume to 0, and the music button's sprite on
		// the screens that follow must reflect the saved state.
		Play.Start (false, "click MusicButton");
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("musicoff", Play.Get<UIButton> ("MusicButton").normalSprite);
		Assert.Equal (1, PlayerPrefs.GetInt ("MusicStatus", 0));
		Play.Run ("click PlayButton", "click BackButton");
		Assert.Equal ("musicoff", Play.Get<UISprite> ("MusicButtonSprite").spriteName);
		Play.Run ("click MusicButton");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("musicon", Play.Get<UISprite> ("MusicButtonSprite").spriteName);
		Assert.Equal (0, PlayerPrefs.GetInt ("MusicStatus", 1));

		// Muting again before entering a level checks that the game scene restores the saved mute
		// instead of resetting the volume.
		Play.Run ("click MusicButton", "click PlayButton", "click NextButton", "click 1", "wait 0.1");
		Assert.True (Play.Shown ("GameManager"));
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void J5_VehicleSelectionBrowsesWithWrapAndLetsOnlyUnlockedCarsOn ()
	{
		// LeftButton from car 0 wraps around to the last car, index 3, which is locked until level
		// 13.
		Play.Start (false, "click PlayButton", "click LeftButton");
		Assert.Equal (3, PlayerPrefs.GetInt ("CurrentCar", 0));
		Assert.True (Play.Any ("Car04").activeSelf);
		Assert.False (Play.Any ("Car01").activeSelf);
		Assert.True (Play.Get<UIPanel> ("LockPanel").enabled);
		Assert.Equal ("Unlock After 13th Level", Play.Get<UILabel> ("LockLabel").text);
		// Next on a locked car keeps vehicle selection open, and RightButton wraps from car 3 back
		// to unlocked car 0.
		Play.Run ("click NextButton", "click RightButton");
		Assert.True (Play.Shown ("VahicleSelection"));
		Assert.Equal (0, PlayerPrefs.GetInt ("CurrentCar", 3));
		Assert.True (Play.Any ("Car01Parameters").activeSelf);
		Assert.False (Play.Get<UIPanel> ("LockPanel").enabled);

		// With 4 levels unlocked, RightButton moves to car 1 and Next is allowed through to level
		// selection.
		PlayerPrefs.SetInt ("UnlockedLevels", 4);
		Play.Run ("click RightButton", "click NextButton");
		Assert.True (Play.Shown ("LevelSelection"));
		Play.Run ("click BackButton", "click BackButton");
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void J6_LevelSelectionShowsSavedProgressAndCutsUnlockedLevelsTo19 ()
	{
		Play.Start (false);
		int[] stars = new int[20];
		stars[0] = 3;
		stars[1] = 1;
		MyPlayerPrefs.SaveIntArray ("starsPerLevel", stars);
		PlayerPrefs.SetInt ("CurrentLevel", 2);
		// An unlocked count of 25 is cut down to 19 once level selection opens.
		PlayerPrefs.SetInt ("UnlockedLevels", 25);
		Play.Run ("click PlayButton", "click NextButton");
		Assert.Equal (19, PlayerPrefs.GetInt ("UnlockedLevels", 0));
		GameObject[] levels = Play.Get<LevelManager> ("LevelSelection(Clone)").lockArray;
		// Part tells whether child number child of a level's button is active, with levels counted
		// from 1 as on screen.
		bool Part (int level, int child) => levels[level - 1].transform.GetChild (child).gameObject.activeSelf;
		Assert.False (Part (20, 0));
		Assert.True (Part (20, 8));
		Assert.True (Part (1, 6));
		Assert.True (Part (2, 4));
		Assert.False (Part (2, 5));
		Assert.True (Part (2, 7));
		Assert.False (Part (1, 7));
	}

	[Fact]
	public void J7_LevelSelectionStartsOnlyUnlockedLevelsAndSpringsToTheCurrentOne ()
	{
		Play.Start (false);
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		PlayerPrefs.SetInt ("UnlockedLevels", 4);
		// With level 5 current and 4 unlocked, after two seconds the level panel has sprung to x
		// -2.
		Play.Run ("click PlayButton", "click NextButton", "wait 2");
		Assert.Equal (-2, Host.Find ("LevelPanel").transform.localPosition.x, 3);
		// Level 6 is beyond the unlocked count, so clicking it leaves level selection open.
		Play.Run ("click 6");
		Assert.True (Play.Shown ("LevelSelection"));
		Play.Run ("click BackButton");
		Assert.True (Play.Shown ("VahicleSelection"));
		// Clicking unlocked level 4 saves it as current, sets scene 1 to load and spawns the
		// loading screen.
		Play.Run ("click NextButton", "click 4");
		Assert.Equal (4, PlayerPrefs.GetInt ("CurrentLevel", 0));
		Assert.Equal (1, Constants.scenetoload);
		Assert.NotNull (Host.Find ("Loading(Clone)"));

		// With no saved progress, a second Next starts the current level, which defaults to 1.
		Play.Start (false, "click PlayButton", "click NextButton", "click NextButton");
		Assert.NotNull (Host.Find ("Loading(Clone)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentLevel", 0));
	}

	[Fact]
	public void J8_LoadingFillsTheBarShowsThePercentTurnsTheIconAndLoads ()
	{
		Play.Start (false, "click PlayButton", "click NextButton", "click 1");
		UILabel percent = Play.Get<UILabel> ("LoadingProgress");
		UISprite bar = Play.Get<UISprite> ("LoadingBar");
		Transform icon = Host.Find ("LoadingIcon").transform;
		Assert.Equal ("0%", percent.text);
		// After a single 0.02 s frame, the progress shows 90% and the bar is 0.9 full.
		Play.Run ("wait 0.02");
		Assert.Equal ("90%", percent.text);
		Assert.Equal (0.9f, bar.fillAmount, 3);
		// After that one frame the icon has turned to -2 degrees about z.
		Assert.Equal (-2, icon.localEulerAngles.z);
		Assert.True (Play.Shown ("GameManager"));
		Assert.False (Play.Shown ("LevelSelection"));
	}

	[Fact]
	public void J10_RateUsAnswersAreStoredAndClosePopup ()
	{
		Play.Level (2);
		string output = Play.Run ("click LikeButton");
		Assert.Contains ("OpenURL market://details?id=com.example.app", output);
		// Both answers store RateUsStatus 10 and close the popup, but only Like opens a store
		// page.
		Assert.Equal (10, PlayerPrefs.GetInt ("RateUsStatus", 0));
		Assert.False (Play.Shown ("RateUsMenu"));

		Play.Level (2);
		output = Play.Run ("click DisLikeButton");
		Assert.DoesNotContain ("OpenURL", output);
		Assert.Equal (10, PlayerPrefs.GetInt ("RateUsStatus", 0));
		Assert.False (Play.Shown ("RateUsMenu"));
	}

	[Fact]
	public void J22_TapjoyInitDisablesItselfOffDeviceAndTheSampleGivesAnEmptyFyberUserId ()
	{
		// After one frame the Tapjoy initializer has disabled its own component.
		Play.Start (false, "wait 0.02");
		Assert.False (Play.Any ("Tapjoy").GetComponent<TapjoyUnityInit> ().enabled);
		Assert.Equal ("", new TapjoyCallbacksSample ().GetFyberUserId ());
	}

	[Fact]
	public void J23_LibraryTypesKeepTheirValuesAndSteeringControlDoesNothing ()
	{
		Assert.Equal ("No fill", new AdFailedToLoadEventArgs { Message = "No fill" }.Message);
		// BlendMode's names must match this list exactly and in declaration order.
		Assert.Equal (new[] { "Copy", "Multiply", "MultiplyDouble", "Add", "AddSmoooth", "Blend" }, Enum.GetNames (typeof (BlendMode)));
		Play.Start (false);
		new GameObject ("Wheel").AddComponent<SteeringControl> ();
		// Host echoes each command as "> command". Once that echo is removed, a frame with
		// SteeringControl attached must print nothing at all.
		Assert.Equal ("", Play.Run ("wait 0.1").Replace ("> wait 0.1", "").Trim ());
	}
}

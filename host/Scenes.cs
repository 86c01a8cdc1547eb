// The host's scenes and prefabs, as code: just the objects, names, tags, components and fields that the
// game's scripts look up, children in the order they index them. Art is a blank placeholder: a sprite is
// only a name.
using System;
using System.Collections.Generic;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene and prefab as code through a small set of helpers: Obj makes a named, tagged
/// object under an optional parent, Sprite adds a UISprite to it, and Button and Buttons pair a
/// script with a sprite child.
/// </summary>
static class Scenes
{
	/// Where GameManager places the car on the levels whose layout the host holds.
	static readonly Dictionary<int, (Vector3 start, float yaw)> layouts = new Dictionary<int, (Vector3, float)> {
		{ 1, (new Vector3 (-119.63f, -9.838316f, -275.88f), 0) },
		{ 3, (new Vector3 (-110.0f, -9.838316f, -274f), 90) },
		{ 8, (new Vector3 (-107.7f, -8.6f, -72.65f), 270) },
	};

	public static void Register ()
	{
		// Clearing first keeps the list at exactly two entries, so index 0 is the menu scene and
		// index 1 the game, however often Host.Start calls this. The prefab entries below use the
		// indexer, so a repeat call replaces them rather than failing.
		Engine.scenes.Clear ();
		// Scene 0 builds the main menu directly with the same builder that the "Menu/MainMenu"
		// prefab uses.
		Engine.scenes.Add (() => {
			Obj ("StartGame").AddComponent<StartGame> ();
			Obj ("Tapjoy").AddComponent<TapjoyUnityInit> ();
			MainMenu ();
		});
		Engine.scenes.Add (Game);
		Engine.prefabs["Menu/MainMenu"] = MainMenu;
		Engine.prefabs["Menu/VahicleSelection"] = VahicleSelection;
		Engine.prefabs["Menu/LevelSelection"] = LevelSelection;
		Engine.prefabs["Menu/Loading"] = LoadingMenu;
		Engine.prefabs["Menu/RateUsMenu"] = RateUsMenu;
		Engine.prefabs["Menu/LevelClearMenu"] = LevelClearMenu;
		Engine.prefabs["Menu/LevelFailedMenu"] = LevelFailedMenu;
		Engine.prefabs["Menu/PauseMenu"] = PauseMenu;
		Engine.prefabs["AdsManager"] = () => Obj ("AdsManager", null, "AdsManager").AddComponent<AdsManager> ().gameObject;
		for (int i = 1; i <= 4; i++) {
			// The copy matters because every closure shares the single loop variable i. Without
			// it, each "Cars/Car0n" prefab would build Car (5), the value i holds once the loop
			// ends.
			int car = i;
			Engine.prefabs["Cars/Car0" + car] = () => Car (car);
		}
		for (int i = 1; i <= 20; i++) {
			int level = i;
			// Keys are "Levels/Level0" followed by the number, so level 3 is "Levels/Level03" and
			// level 12 is "Levels/Level012".
			Engine.prefabs["Levels/Level0" + level] = () => Level (level);
		}
		Engine.prefabs["Description"] = () => Sprite ("Description", null, "description");
		Engine.prefabs["Warning"] = () => Sprite ("Warning", null, "warning", "Warning");
		Engine.prefabs["Spark"] = () => Sprite ("Spark", null, "spark");
		Engine.prefabs["DoubleParkingInstruction"] = () => Sprite ("DoubleParkingInstruction", null, "dualparking", "dualparkinginstructions");
	}

	/// Scene 1: the game. GameManager spawns the car and the level.
	static void Game ()
	{
		Obj ("GameManager", null, "GameManager").AddComponent<GameManager> ();
		GameObject hud = Obj ("HUD", null, "HudMenu");
		// Each button's sprite defaults to its lowercased name, so these become "accel" and
		// "brake".
		Buttons<InputControls> (hud, "Accel", "Brake");
		// UIImageButton goes on the button object itself, not on its sprite child.
		Button<InputControls> (hud, "GearButton", "gearF").AddComponent<UIImageButton> ();
		Button<SeatBelt> (hud, "SeatBelt", "seatbelt").AddComponent<UIImageButton> ();
		Button<SubMenuListener> (hud, "PauseButton");
		// Sprite builds SteeringWheel as the child of a new Steering object, and the Steering
		// script sits on the wheel. Through the stub Camera's mapping on an 800x480 screen, (-1.2,
		// -0.5) lands at screen point (400 - 1.2*240, 240 - 0.5*240) = (112, 120).
		Steering wheel = Sprite ("SteeringWheel", Obj ("Steering", hud), "steeringwheel").AddComponent<Steering> ();
		wheel.transform.position = new Vector3 (-1.2f, -0.5f, 0);
		wheel.cam = Obj ("UICamera", hud).AddComponent<Camera> ();
		GameObject label = Obj ("TimerLabel", hud);
		label.AddComponent<UILabel> ();
		// The Timer writes into the label on its own object.
		label.AddComponent<Timer> ().timerLabel = label;
		Sprite ("HealthBar", hud, "healthbar", "healthbar");
		// The sound clips are only names; the stub AudioSource logs the name when a clip is
		// played.
		GameObject main = Obj ("Main Camera", null, "MainCamera");
		main.AddComponent<AudioSource> ();
		SoundManager sound = main.AddComponent<SoundManager> ();
		sound.collision = new AudioClip ("collision");
		sound.winningSound = new AudioClip ("winning");
		sound.failSound = new AudioClip ("fail");
		sound.engineStart = new AudioClip ("enginestart");
	}

	static GameObject MainMenu ()
	{
		GameObject root = Obj ("MainMenu", null, "MainMenu");
		Buttons<MainMenuListener> (root, "PlayButton", "RateUsButton", "MoreAppsButton");
		// The music button carries an extra UIButton, and its sprite starts as "musicon" rather
		// than the default "musicbutton".
		Button<MainMenuListener> (root, "MusicButton", "musicon").AddComponent<UIButton> ();
		return root;
	}

	/// CarsCollection: the 4 cars, then their 4 parameter panels.
	static GameObject VahicleSelection ()
	{
		GameObject root = Obj ("VahicleSelection", null, "VahicleSelection");
		GameObject cars = Obj ("CarsCollection", root, "CarsCollection");
		// Child order matters: children 0 to 3 are the cars and children 4 to 7 are their panels,
		// so car i's panel is child i + 4.
		for (int i = 1; i <= 4; i++) Sprite ("Car0" + i, cars, "car0" + i);
		for (int i = 1; i <= 4; i++) Sprite ("Car0" + i + "Parameters", cars, "parameters0" + i);
		GameObject lockPanel = Obj ("LockPanel", root, "lockpanel");
		lockPanel.AddComponent<UIPanel> ();
		Obj ("LockLabel", lockPanel).AddComponent<UILabel> ();
		Buttons<VahicleSelectionListener> (root, "LeftButton", "RightButton", "BackButton", "NextButton");
		return root;
	}

	/// Each level entry holds 9 children: the lock, three of art, three stars, the current-level marker
	/// and the unlocked mark.
	static GameObject LevelSelection ()
	{
		GameObject root = Obj ("LevelSelection", null, "LevelSelection");
		GameObject panel = Obj ("LevelPanel", root);
		panel.AddComponent<UIPanel> ();
		panel.AddComponent<UIScrollView> ().canMoveHorizontally = true;
		LevelManager manager = root.AddComponent<LevelManager> ();
		// The array has 20 slots to match the loop below; slot i holds the entry named i + 1.
		manager.lockArray = new GameObject[20];
		string[] parts = { "Lock", "Frame", "Number", "Shine", "Star1", "Star2", "Star3", "Current", "Unlocked" };
		for (int i = 0; i < 20; i++) {
			GameObject level = manager.lockArray[i] = Obj ("" + (i + 1), panel);
			level.AddComponent<LevelSelectionListener> ();
			// Entries sit 0.5 apart along x, so level 5 is at x = 2.0.
			level.transform.localPosition = new Vector3 (i * 0.5f, 0, 0);
			// Parts 0 and 4 to 8 are sprites named after the lowercased part, while parts 1 to 3
			// are bare objects. Only parts 0 to 3 start active. For example, k = 4 gives an
			// inactive "Star1" sprite with the sprite "star1".
			for (int k = 0; k < 9; k++) (k == 0 || k > 3 ? Sprite (parts[k], level, parts[k].ToLower ()) : Obj (parts[k], level)).SetActive (k < 4);
		}
		Buttons<LevelSelectionListener> (root, "BackButton", "NextButton");
		return root;
	}

	static GameObject LoadingMenu ()
	{
		GameObject root = Obj ("Loading");
		Loading loading = root.AddComponent<Loading> ();
		loading.loadingIconCircle = Sprite ("LoadingIcon", root, "loadingicon").transform;
		loading.loadingBar = Sprite ("LoadingBar", root, "loadingbar").GetComponent<UISprite> ();
		loading.loadingProgress = Obj ("LoadingProgress", root).AddComponent<UILabel> ();
		return root;
	}

	static GameObject RateUsMenu ()
	{
		GameObject root = Obj ("RateUsMenu", null, "RateUsMenu");
		Buttons<SubMenuListener> (root, "LikeButton", "DisLikeButton");
		return root;
	}

	static GameObject LevelClearMenu ()
	{
		// The object is named LevelClearMenu but is tagged "LevelCompleteMenu".
		GameObject root = Obj ("LevelClearMenu", null, "LevelCompleteMenu");
		GameObject sub = SubMenu (root, "ClearSubMenu");
		RatingManager rating = root.AddComponent<RatingManager> ();
		rating.stars = new GameObject[3];
		// The stars share the sprite "star", start inactive, and fill rating.stars in order Star1
		// to Star3.
		for (int i = 0; i < 3; i++) (rating.stars[i] = Sprite ("Star" + (i + 1), sub, "star")).SetActive (false);
		// Only the UISprite is disabled; the object stays active, so `show` lists it with
		// "(disabled)".
		Sprite ("CarUnlockPopUp", sub, "carunlock", "CarUnlockPopUp").GetComponent<UISprite> ().enabled = false;
		Buttons<SubMenuListener> (sub, "NextButton", "RestartButton", "MenuButton");
		return root;
	}

	static GameObject LevelFailedMenu ()
	{
		GameObject root = Obj ("LevelFailedMenu", null, "GameOverMenu");
		root.AddComponent<RatingManager> ();
		GameObject sub = SubMenu (root, "FailSubMenu");
		// Each reason sprite is tagged with its own name, such as "TimeOut", and its sprite starts
		// disabled.
		foreach (string reason in new[] { "GotAccident", "TimeOut", "TrafficRule" })
			Sprite (reason, sub, reason.ToLower (), reason).GetComponent<UISprite> ().enabled = false;
		Buttons<SubMenuListener> (sub, "RestartButton", "MenuButton");
		return root;
	}

	static GameObject PauseMenu ()
	{
		GameObject root = Obj ("PauseMenu", null, "PauseMenu");
		Buttons<SubMenuListener> (SubMenu (root, "PauseSubMenu"), "ResumeButton", "RestartButton", "MenuButton");
		return root;
	}

	/// A sub menu starts above the screen; LevelAnimation slides it in.
	static GameObject SubMenu (GameObject root, string name)
	{
		GameObject sub = Obj (name, root);
		// Local y = 2 lies above the top of the -1..1 range that the stub UI camera maps onto the
		// screen's height.
		sub.transform.localPosition = new Vector3 (0, 2, 0);
		sub.AddComponent<LevelAnimation> ();
		return sub;
	}

	static GameObject Car (int n)
	{
		// The "Player" tag is how Host.Show finds the car.
		GameObject car = Obj ("Car0" + n, null, "Player");
		car.AddComponent<Rigidbody> ();
		// The collider matters because Engine.Physics skips any body without a SphereCollider. A
		// radius of 1 against a solid of radius 1 stops the car when their centres come within 2.
		car.AddComponent<SphereCollider> ().radius = 1;
		MyCarControl control = car.AddComponent<MyCarControl> ();
		// The slider is a grandchild of the car: car, then ParkingProgress, then ParkingSlider.
		control.parkingProgress = Obj ("ParkingProgress", car);
		Obj ("ParkingSlider", control.parkingProgress).AddComponent<Slider> ();
		// The brake lights are tagged "LeftLight" and "RightLight" and start switched off.
		Obj ("LeftBrakeLight", car, "LeftLight").AddComponent<Light> ().enabled = false;
		Obj ("RightBrakeLight", car, "RightLight").AddComponent<Light> ().enabled = false;
		Obj ("COM", car, "COM");
		return car;
	}

	/// A held layout: a solid obstacle 12 behind the car's start and a parking lot 20 ahead of it, turned
	/// across the road (levels 3 and 8: lots 20 and 40 ahead). Other levels are blank placeholders.
	static GameObject Level (int n)
	{
		GameObject level = Obj ("Level0" + n);
		// Levels without a held layout return an empty object.
		if (!layouts.TryGetValue (n, out var at)) return level;
		float yaw = at.yaw * MathF.PI / 180;
		// A yaw in degrees becomes a unit forward vector. Yaw 0 gives (0, 0, 1) and yaw 90 gives
		// (1, 0, 0). For level 3, starting at x = -110, the obstacle is at x = -122 and the lots
		// are at x = -90 and x = -70.
		Vector3 ahead = new Vector3 (MathF.Sin (yaw), 0, MathF.Cos (yaw));
		// Level 1 works out as follows: the obstacle is at z = -287.88 and the lot at z = -255.88.
		// The car can back up 10 units before it touches the obstacle.
		Part (level, "Obstacle", "Untagged", at.start - ahead * 12, at.yaw, false);
		if (n == 1) {
			// Level 1 has a single untagged lot, while the other held levels tag their two lots
			// "parking01" and "parking02".
			Part (level, "ParkingLot", "Untagged", at.start + ahead * 20, at.yaw - 90, true);
		} else {
			Part (level, "ParkingLot01", "parking01", at.start + ahead * 20, at.yaw - 90, true);
			Part (level, "ParkingLot02", "parking02", at.start + ahead * 40, at.yaw - 90, true);
		}
		return level;
	}

	static void Part (GameObject level, string name, string tag, Vector3 position, float yaw, bool trigger)
	{
		GameObject part = Obj (name, level, tag);
		part.transform.position = position;
		part.transform.eulerAngles = new Vector3 (0, yaw, 0);
		SphereCollider collider = part.AddComponent<SphereCollider> ();
		// A trigger of radius 2 and the car's radius of 1 give a reach of 3, so the car enters a
		// lot when the two centres are within 3 of each other.
		collider.radius = trigger ? 2 : 1;
		collider.isTrigger = trigger;
	}

	static GameObject Obj (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject (name) { tag = tag };
		// An object without a parent is a root. LoadScene destroys roots unless they are kept.
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Sprite (string name, GameObject parent, string sprite, string tag = "Untagged")
	{
		GameObject go = Obj (name, parent, tag);
		go.AddComponent<UISprite> ().spriteName = sprite;
		return go;
	}

	/// A button: the script T on an object whose child holds its sprite.
	static GameObject Button<T> (GameObject parent, string name, string sprite = null) where T : Component, new()
	{
		GameObject go = Obj (name, parent);
		go.AddComponent<T> ();
		// The sprite child is named after the button with "Sprite" appended. For example,
		// "PlayButton" gets a child "PlayButtonSprite" showing the sprite "playbutton".
		Sprite (name + "Sprite", go, sprite ?? name.ToLower ());
		return go;
	}

	static void Buttons<T> (GameObject parent, params string[] names) where T : Component, new()
	{
		foreach (string name in names) Button<T> (parent, name);
	}
}

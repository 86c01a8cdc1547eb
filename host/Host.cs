// The start: a console host that does the engine host's part and no more. It holds the scenes and prefabs
// (Scenes.cs), runs frames of the engine stand-in, and turns the commands typed on standard input, one a
// line, into the input a player gives. Android unless started with --editor.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main (string[] args)
	{
		Start (args.Contains ("--editor"));
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	/// Starts scene 0 afresh, with empty PlayerPrefs.
	public static void Start (bool editor)
	{
		Scenes.Register ();
		Engine.Reset (editor ? RuntimePlatform.LinuxEditor : RuntimePlatform.Android);
		Engine.LoadScene (0);
	}

	/// Runs one command; each input takes one frame.
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith ("#")) return;
		Console.WriteLine ("> " + line);
		switch (words[0]) {
		case "click": Find (words[1]).SendMessage ("OnClick"); break;
		case "press": Find (words[1]).SendMessage ("OnPress", true); break;
		case "release": Find (words[1]).SendMessage ("OnPress", false); break;
		case "key": Engine.SetAxis (words[1], Number (words[2])); break;
		case "down":
		case "move": Engine.Pointer (words[0], Number (words[1]), Number (words[2])); break;
		case "up": Engine.Pointer ("up", 0, 0); break;
		case "wait":
			for (int i = (int)Math.Round (Number (words[1]) / Engine.frame); i > 0; i--) Engine.Step ();
			return;
		case "show": Show (); return;
		default: throw new ArgumentException ("unknown command " + words[0]);
		}
		Engine.Step ();
	}

	/// The active object of that name, as a tap finds it.
	public static GameObject Find (string name)
	{
		return Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy) ?? throw new ArgumentException ("no active object " + name);
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	/// Prints what a player would see.
	static void Show ()
	{
		var live = Engine.Objects.Where (o => o.activeInHierarchy).ToList ();
		Console.WriteLine ("objects: " + string.Join (", ", live.Where (o => o.transform.parent == null).Select (o => o.name)));
		foreach (GameObject o in live) {
			string at = "  " + (o.transform.parent == null ? "" : o.transform.parent.gameObject.name + "/") + o.name + ": ";
			if (o.GetComponent<UILabel> () is UILabel label) Console.WriteLine (at + "label \"" + label.text + "\"");
			if (o.GetComponent<UISprite> () is UISprite sprite)
				Console.WriteLine (at + "sprite " + sprite.spriteName + (sprite.fillAmount < 1 ? " fill " + sprite.fillAmount.ToString ("0.00") : "") + (sprite.enabled ? "" : " (disabled)"));
			if (o.GetComponent<Slider> () is Slider slider) Console.WriteLine (at + "slider " + slider.value);
			if (o.GetComponent<UIPanel> () is UIPanel panel && !panel.enabled) Console.WriteLine (at + "panel disabled");
		}
		GameObject car = GameObject.FindGameObjectWithTag ("Player");
		if (car) Console.WriteLine ("car: " + car.transform.position + " speed " + car.rigidbody.velocity.magnitude.ToString ("0.00"));
		Console.WriteLine ("volume: " + AudioListener.volume);
		Console.WriteLine ("prefs: " + string.Join (", ", Engine.Prefs.Select (p => p.Key + "=" + p.Value)));
	}
}

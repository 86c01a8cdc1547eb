using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// Runs the host's commands for the tests and returns what they print.
static class Play
{
	/// The host from scene 0, Android unless editor.
	public static string Start (bool editor, params string[] commands)
	{
		Host.Start (editor);
		return Run (commands);
	}

	/// From the main menu into level n with car 0, n - 1 levels unlocked.
	public static string Level (int n, bool editor = false)
	{
		Host.Start (editor);
		PlayerPrefs.SetInt ("UnlockedLevels", n - 1);
		return Run ("click PlayButton", "click NextButton", "click " + n, "wait 0.1");
	}

	public static string Run (params string[] commands)
	{
		return Capture (() => Array.ForEach (commands, Host.Run));
	}

	public static string Capture (Action action)
	{
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		action ();
		return output.ToString ();
	}

	public static T Get<T> (string name) where T : Component { return Host.Find (name).GetComponent<T> (); }

	/// The newest object of that name, active or not.
	public static GameObject Any (string name) { return Engine.Objects.Last (o => o.name == name); }

	public static bool Shown (string tag) { return GameObject.FindGameObjectWithTag (tag) != null; }
}

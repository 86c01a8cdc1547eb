using UnityEngine;

/// <summary>
/// Keeps int arrays in PlayerPrefs, as comma-separated strings.
/// </summary>
public class MyPlayerPrefs
{
	public static int[] GetIntArray (string key, int[] defaultValue)
	{
		string saved = PlayerPrefs.GetString (key, "");
		return saved == "" ? defaultValue : System.Array.ConvertAll (saved.Split (','), int.Parse);
	}

	public static void SaveIntArray (string key, int[] values)
	{
		PlayerPrefs.SetString (key, string.Join (",", values));
	}
}

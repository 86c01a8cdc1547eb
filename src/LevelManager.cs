/*
 * Marks the level-selection buttons from saved progress. It loads the stars array, caps
 * UnlockedLevels at 19, and for each unlocked index hides child 0 and shows one of children 4, 5
 * and 6 per star earned, child 7 for the current level, and child 8.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public GameObject[] lockArray;

	// Use this for initialization
	void Start ()
    {
        Constants.starsPerLevel = MyPlayerPrefs.GetIntArray("starsPerLevel", Constants.starsPerLevel);

        // The cap keeps the inclusive loop below within 20 entries (indices 0 to 19) of lockArray
        // and starsPerLevel.
        if (PlayerPrefs.GetInt("UnlockedLevels", 0) > 19)
        {
            PlayerPrefs.SetInt("UnlockedLevels", 19);
        }
        for (int i = 0; i <= PlayerPrefs.GetInt("UnlockedLevels", 0); i++)
        {
            lockArray[i].transform.GetChild(0).gameObject.SetActive(false);

            if (Constants.starsPerLevel[i] > 0)
            {
                lockArray[i].transform.GetChild(4).gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[i] > 1)
            {
                lockArray[i].transform.GetChild(5).gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[i] > 2)
            {
                lockArray[i].transform.GetChild(6).gameObject.SetActive(true);
            }

            // CurrentLevel is 1-based and i is 0-based: with CurrentLevel 3, index 2 gets child 7.
            if (i + 1 == PlayerPrefs.GetInt("CurrentLevel", 0))
            {
                lockArray[i].transform.GetChild(7).gameObject.SetActive(true);
            }

            lockArray[i].transform.GetChild(8).gameObject.SetActive(true);
        }
	}
    
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Handles the level-selection screen, with one instance per button and behaviour picked by the
 * GameObject name. On Start every button makes sure CurrentLevel is at least 1 and copies it into
 * Constants.selectedLevel. The button named after that level scrolls the list to itself when the
 * level is beyond 3. A click on a numbered button stores that level as current if it is unlocked
 * and opens the loading screen; Back returns to vehicle selection, and Next loads the level
 * already selected.
 */
using UnityEngine;

public class LevelSelectionListener : MonoBehaviour 
{
    bool zoomIn = true;

	// Use this for initialization
	void Start () 
    {
        Constants.selectedLevel = PlayerPrefs.GetInt("CurrentLevel", 0);

        // A stored 0 means no level has been chosen yet, so level 1 becomes the default and is
        // saved.
        if (Constants.selectedLevel == 0)
        {
            Constants.selectedLevel = 1;
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }
    
        // Only the button whose name matches the selected level moves the panel, and only for
        // levels 4 and up; for levels 1 to 3 the panel is left where it is.
        if (gameObject.name == (""+ Constants.selectedLevel) && PlayerPrefs.GetInt("CurrentLevel", 0) >3)
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            UIScrollView scroll = panel.GetComponent<UIScrollView>();
            // Negating the button's position in panel space gives the panel offset that brings the
            // button to the panel's origin; for example, a button at local x 500 yields target x
            // -500.
            Vector3 target = -panel.cachedTransform.InverseTransformPoint(transform.position);

            // On an axis the scroll view cannot move along, the panel keeps its current
            // coordinate, so the spring moves only along scrollable axes.
            if (!scroll.canMoveHorizontally) target.x = panel.cachedTransform.localPosition.x;
            if (!scroll.canMoveVertically) target.y = panel.cachedTransform.localPosition.y;
            // SpringPanel eases the panel toward the target with strength 6 instead of jumping
            // there.
            SpringPanel.Begin(panel.cachedGameObject, target, 6f);
        }

    
	}
    void FixedUpdate()
    {
    }
    void OnClick()
    {
        switch (gameObject.name)
        {
            // Level n opens when UnlockedLevels + 2 > n, that is, when n <= UnlockedLevels + 1.
            // With UnlockedLevels 0 only level 1 passes; with 4, levels 1 to 5 pass.
            case "1":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 1)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 1);
                    // selectedLevel is parsed from the name, which equals the case label, so it
                    // matches the value just saved to CurrentLevel.
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "2":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 2)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 2);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "3":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 3)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 3);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "4":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 4)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 4);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "5":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 5)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 5);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "6":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 6)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 6);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "7":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 7)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 7);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "8":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 8)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 8);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "9":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0)+2 > 9)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 9);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "10":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 10)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 10);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "11":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 11)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 11);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "12":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 12)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 12);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "13":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 13)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 13);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "14":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 14)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 14);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "15":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 15)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 15);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "16":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 16)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 16);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "17":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 17)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 17);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "18":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 18)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 18);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "19":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 19)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 19);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            // With UnlockedLevels at its cap of 19, 19 + 2 > 20 holds, so the last level opens.
            case "20":
                if (PlayerPrefs.GetInt("UnlockedLevels", 0) + 2 > 20)
                {
                    PlayerPrefs.SetInt("CurrentLevel", 20);
                    Constants.selectedLevel = int.Parse(gameObject.name);
                    InitializeMission();
                }
                break;
            case "BackButton":
                InitializeMenu();
                break;
            // Next starts whatever selectedLevel holds, as set in Start or by an earlier click,
            // without the unlock check.
            case "NextButton":
                InitializeMission();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Removes the tagged level-selection root and frees assets no longer referenced. It then sets
    /// scenetoload to 1 before creating the loading prefab, because Loading passes that value to
    /// LoadLevelAsync when it starts.
    /// </summary>
    void InitializeMission()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Resources.UnloadUnusedAssets();
            Constants.scenetoload = 1;
            Instantiate(Resources.Load("Menu/Loading"));
    }
    /// <summary>
    /// Back path: drops the level-selection root and recreates the vehicle selection menu from
    /// Resources.
    /// </summary>
    void InitializeMenu()
    {
        Destroy(GameObject.FindGameObjectWithTag("LevelSelection").gameObject);
        Instantiate(Resources.Load("Menu/VahicleSelection"));
    }
}

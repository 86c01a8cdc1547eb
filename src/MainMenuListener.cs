/*
 * Main menu buttons share this component and act by GameObject name. Play swaps the menu for
 * vehicle selection, two buttons open store pages, and the music button mutes or unmutes all audio
 * through AudioListener.volume. The mute state persists in the MusicStatus preference, where 1
 * means muted and 0 or unset means sound on.
 */
using UnityEngine;

public class MainMenuListener : MonoBehaviour 
{
	// Use this for initialization

    void Awake()
    {
        // Volume is first reset to full, then muted again only if the saved status is 1.
        if (gameObject.name == "MusicButton")
        {
            AudioListener.volume = 1.0f;
            if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
            {
                CheckForSound();
            }
        }
    }
	// Update is called once per frame
	void Update () 
    {
	
	}

	void OnClick()
	{
		switch(gameObject.name)
		{
        case "PlayButton":
                Destroy(GameObject.FindGameObjectWithTag("MainMenu").gameObject); 
                Instantiate(Resources.Load("Menu/VahicleSelection"));
                break;
        case "RateUsButton":
                    Application.OpenURL("market://details?id=com.example.ultimate.driving.school");
                break;
        case "MoreAppsButton":
                    Application.OpenURL("market://search?q=pub:Example+Studio");
                break;
            case "MusicButton":
                ChangeSoundStatus();
                break;

		default:
			break;
		}
	}
    #region sound
    void CheckForSound()
    {
        AudioListener.volume = 0.0f;
        gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
        gameObject.GetComponent<UIButton>().normalSprite=("musicoff");
        gameObject.GetComponent<UIButton>().hoverSprite = ("musicoff");
        gameObject.GetComponent<UIButton>().pressedSprite = ("musicoff");
    }
    /// <summary>
    /// Toggles from the saved value rather than the current volume. A stored 1 turns sound on and
    /// saves 0; anything else mutes and saves 1. The button sprite follows in all three states.
    /// </summary>
    void ChangeSoundStatus()
    {
        if (PlayerPrefs.GetInt("MusicStatus", 0) == 1)
        {

            AudioListener.volume = 1.0f;
            gameObject.GetComponentInChildren<UISprite>().spriteName = "musicon";
            gameObject.GetComponent<UIButton>().normalSprite=("musicon");
            gameObject.GetComponent<UIButton>().hoverSprite = ("musicon");
            gameObject.GetComponent<UIButton>().pressedSprite = ("musicon");
            PlayerPrefs.SetInt("MusicStatus", 0);
        }
        else
        {
            AudioListener.volume = 0.0f;
            gameObject.GetComponentInChildren<UISprite>().spriteName = "musicoff";
            gameObject.GetComponent<UIButton>().normalSprite =("musicoff");
            gameObject.GetComponent<UIButton>().hoverSprite = ("musicoff");
            gameObject.GetComponent<UIButton>().pressedSprite = ("musicoff");
            PlayerPrefs.SetInt("MusicStatus", 1);
        }
    }
    #endregion
}

/*
 * Sets and shows the star rating when a result menu opens. On the level-clear menu it turns
 * Constants.GameStartTime, as a percentage of the level's timePerLevel entry, into 1 to 3 stars
 * and activates that many star objects. On any other menu it records 0 stars and shows the sprite
 * for GameOverReason. The whole array is then saved for LevelManager to read.
 */
using UnityEngine;

public class RatingManager : MonoBehaviour 
{

    public GameObject[] stars;
    float finishTimePercentage;
    int currentLevel;

	// Use this for initialization
	void Start ()
    {
        // CurrentLevel is 1-based, while both arrays are 0-based.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0) - 1;
        if (gameObject.name.Contains("LevelClearMenu"))
        {
            finishTimePercentage = ((Constants.GameStartTime / Constants.timePerLevel[PlayerPrefs.GetInt("CurrentLevel",0) - 1])*100);
            // Above 60 percent gives 3 stars, above 50 gives 2, and anything else gives 1; for
            // example, 45 of 60 is 75 percent and earns 3.
            if (finishTimePercentage > 60)
            {
                Constants.starsPerLevel[currentLevel] = 3;
            }
            else if (finishTimePercentage > 50)
            {
                Constants.starsPerLevel[currentLevel] = 2;
            }
            else if (finishTimePercentage > 40)
            {
                Constants.starsPerLevel[currentLevel] = 1;
            }
            else
            {
                Constants.starsPerLevel[currentLevel] = 1;
            }

            if (Constants.starsPerLevel[currentLevel]>0)
            {
                stars[0].gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[currentLevel]>1)
            {
                stars[1].gameObject.SetActive(true);
            }

            if (Constants.starsPerLevel[currentLevel] > 2)
            {
                stars[2].gameObject.SetActive(true);
            }


        }
        else
        {
            Constants.starsPerLevel[currentLevel] = 0;
            if (Constants.GameOverReason == 1)
            {
                GameObject.FindGameObjectWithTag("GotAccident").GetComponent<UISprite>().enabled = true;
            }
            else if (Constants.GameOverReason == 2)
            {
                GameObject.FindGameObjectWithTag("TimeOut").GetComponent<UISprite>().enabled = true;
            }
            else if (Constants.GameOverReason == 3)
            {
                GameObject.FindGameObjectWithTag("TrafficRule").GetComponent<UISprite>().enabled = true;
            }
        }
        
        MyPlayerPrefs.SaveIntArray("starsPerLevel", Constants.starsPerLevel);

	}
    
}

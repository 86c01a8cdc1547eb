/*
 * Loads the scene numbered Constants.scenetoload asynchronously. Each frame it spins the icon one
 * degree and shows progress as bar fill and a percentage; for example, 0.45 gives "45%".
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{

    public Transform loadingIconCircle;
    public UISprite loadingBar;
    public UILabel loadingProgress;
    AsyncOperation async;

    void Start()
    {
        StartCoroutine("LoadLevel");
    }

    void Update()
    {
        loadingIconCircle.Rotate(0f,0f,-1f);
        loadingBar.fillAmount = async.progress;
        loadingProgress.text = string.Format("{0:N0}%", async.progress * 100);
        
    }
    IEnumerator LoadLevel()
    {
        async = Application.LoadLevelAsync(Constants.scenetoload);
        yield return async;
    }
}

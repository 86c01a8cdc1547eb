/*
 * Slides the pause, level-clear or fail submenu to y = -0.2 over two seconds when it starts,
 * chosen by this object's name.
 */
using UnityEngine;

public class LevelAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		if(gameObject.name=="PauseSubMenu")
		{
			// ignoretimescale keeps the tween running even while Time.timeScale is 0.
			iTween.MoveTo(gameObject, iTween.Hash("y",-0.2f,"time",2f,"ignoretimescale",true, 
			                                          "delay", 0f,"onupdate","myUpdateFunction"));
		}
		
		if(gameObject.name=="ClearSubMenu")
		{
			iTween.MoveTo(gameObject, iTween.Hash("y",-0.2f,"time",2f,"ignoretimescale",true, 
			                                          "delay", 0f,"onupdate","myUpdateFunction"));
		}
		if(gameObject.name=="FailSubMenu")
		{
			iTween.MoveTo(gameObject, iTween.Hash("y",-0.2f,"time",2f,"ignoretimescale",true, 
			                                          "delay", 0f,"onupdate","myUpdateFunction"));
		}
	}
}

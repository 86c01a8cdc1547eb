/*
 * Component whose start and per-frame hooks do no work.
 */
using UnityEngine;

public class SteeringControl : MonoBehaviour {
	private Vector2 axis;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}

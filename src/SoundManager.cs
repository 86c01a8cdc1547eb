/*
 * Plays one-shot clips for collision, win, fail and engine start on this object's AudioSource.
 * Other objects reach these methods by SendMessage, as MyCarControl does with PlayFailAudio on the
 * main camera.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{

    public AudioClip collision;
    public AudioClip winningSound;
    public AudioClip failSound;
    public AudioClip engineStart;
	// Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void PlayCollisionAudio()
    {
        audio.Stop();
        // Resetting pitch to 1 keeps a pitch set elsewhere from changing the clip.
        audio.pitch = 1;
        audio.PlayOneShot(collision);
    }
    void PlayWinningAudio()
    {
        audio.Stop();
        audio.pitch = 1;
        audio.PlayOneShot(winningSound);
    }
    void PlayFailAudio()
    {
        audio.Stop();
        audio.pitch = 1;
        audio.PlayOneShot(failSound);
    }
	public void EngineSoundAudio()
	{
		audio.Stop();
		audio.pitch = 1;
		audio.PlayOneShot(engineStart);
	}
}

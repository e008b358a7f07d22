/*
 * Keeps one menu track and one level track, reachable through the instance set by the most recent
 * Awake. Each play call checks the music preference, stops both sources before starting the
 * requested one, and leaves a track that is already playing untouched.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
	
	public static SoundManager Instance {
		get { return instance; }
	}
	
	public AudioSource Menu;
	public AudioSource Level;
	
	
	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (!Menu) {
			Debug.LogError("Menu_Source not setted!");
		}
		if (!Level) {
			Debug.LogError("Level_Source not setted!");
		}
		
		AllStop();
	}
	
	public void PlayMenu ()
	{
		if (Preferences.Instance.musicEnabled) {
			if (!Menu.isPlaying) {
				AllStop();
				Menu.Play();
			}
		} else {
			AllStop();
		}
	}
	   
	public void PlayLevel ()
	{
		if (Preferences.Instance.musicEnabled) {
			if (!Level.isPlaying) {
				AllStop();
				Level.Play();
			}
		} else {
			AllStop();
		}
	}
	
	public void AllStop() {
		Menu.Stop();
		Level.Stop();
	}
}

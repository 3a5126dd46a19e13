/*
 * Plays this object's AudioSource at start only when the MusicEnabled preference is 1; a missing
 * key reads as 0.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

    private AudioSource fxSound;
    public AudioClip backMusic;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("MusicEnabled") == 1)
        {

            fxSound = GetComponent<AudioSource>();
            fxSound.Play();
        }
        
	}
	
	
}

/*
 * Lowers an audio source's volume once playback passes a set time.
 */
using UnityEngine;

public class SoundFading : MonoBehaviour {
    public AudioSource audioSource;
    public float startAfter;
    public float speed;
    private float startVolume;

	private void Awake ()
    {
        startVolume = audioSource.volume;
	}
	
	private void Update ()
    {
        if(audioSource.time >= startAfter)
        {
            // The volume drops once per frame, not per second.
            audioSource.volume -= speed;
        }
	}
}

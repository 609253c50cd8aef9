/*
 * Plays a random clip from clips on source and schedules the next one after fDelayBetweenClips
 * plus up to fRandomDelayBetweenClips seconds.
 */
using UnityEngine;

public class RandomSounds : MonoBehaviour {
	public AudioClip[] clips;
	public AudioSource source;
	public float fDelayBetweenClips;
	public float fRandomDelayBetweenClips;
	public bool bDelayedStart = true;
	
	void Start() {
		if(bDelayedStart)
			Invoke("RandomSound", fDelayBetweenClips);
		else
			RandomSound();
	}
	
	void RandomSound() {
		if(clips.Length == 0)
			return;
		
		source.clip = clips[Random.Range(0, clips.Length)];
		source.Play();
		
		// With delays 2 and 3 the next clip starts 2 to 5 seconds later; an empty clips array ends
		// the chain.
		Invoke("RandomSound", fDelayBetweenClips + Random.Range(0.0f, fRandomDelayBetweenClips));
	}
}

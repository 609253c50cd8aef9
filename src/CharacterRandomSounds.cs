/*
 * Plays a random idle clip on a self-renewing random timer and a random hurt clip every few hits.
 * It also counts hits in CryptoPlayerPrefs and unlocks Achievments as the count passes set
 * thresholds.
 */
using UnityEngine;

public class CharacterRandomSounds : MonoBehaviour 
{
	
	public AudioClip[] idle;
	public AudioClip[] hurt;
	
	private float fHurtTimesTillSound;
	
	private float fTimeTillNewSound = 30;
	public float fMaxTimeTillNewSound = 30;
	public float fMinTimeTillNewSound = 15;
	
	public float fMinHurtTimesTillSound = 4;
	public float fMaxHurtTimesTillSound = 15;
	
	// Use this for initialization
	void Start () 
	{
		Invoke("RandomSound", Random.Range(fMinTimeTillNewSound, fMaxTimeTillNewSound));
		
		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
		foreach(Collider col in colliders)
		{
			// GetComponentsInChildren includes this object, so its own collider is also retagged
			// "Player" unless it is tagged CharacterRoot.
			if(col.gameObject.tag != "CharacterRoot")
			{
				col.gameObject.tag = "Player";
			}
		}
	}
	
	void RandomSound()
	{
		if(idle.Length > 0)
		{
			this.audio.PlayOneShot(idle[Random.Range(0, idle.Length)]);
			// The next idle sound is only scheduled inside this check, so an empty idle array
			// stops idle sounds for good.
			Invoke("RandomSound", Random.Range(fMinTimeTillNewSound, fMaxTimeTillNewSound));
		}
	}
	
	void Hurt()
	{
		fHurtTimesTillSound --;
		// The counter starts at 0, so the first hit drops it to -1 and plays a sound. A reroll of
		// 4.3 then needs five more hits (3.3, 2.3, 1.3, 0.3, -0.7).
		if(fHurtTimesTillSound < 0 && hurt.Length > 0)
		{
			fHurtTimesTillSound = Random.Range(fMinHurtTimesTillSound, fMaxHurtTimesTillSound);
			this.audio.PlayOneShot(hurt[Random.Range(0, hurt.Length)]);
		}
		
		CryptoPlayerPrefs.SetInt("PlayerHitTimes", CryptoPlayerPrefs.GetInt("PlayerHitTimes") + 1);
		Achievments.HitTeacher1Time();
		// The comparisons are strict, so the 100 unlock first fires on hit 101 and is called again
		// on every later hit.
		if(CryptoPlayerPrefs.GetInt("PlayerHitTimes") > 100)
		{
			Achievments.HitTeacher100Time();
		}
		if(CryptoPlayerPrefs.GetInt("PlayerHitTimes") > 200)
		{
			Achievments.HitTeacher200Time();
		}
		if(CryptoPlayerPrefs.GetInt("PlayerHitTimes") > 500)
		{
			Achievments.HitTeacher500Time();
		}
		if(CryptoPlayerPrefs.GetInt("PlayerHitTimes") > 10000)
		{
			Achievments.HitTeacher10000Time();
		}
		if(CryptoPlayerPrefs.GetInt("PlayerHitTimes") > 100000)
		{
			Achievments.HitTeacher100000Time();
		}
	}
}

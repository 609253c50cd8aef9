/*
 * When enabled, waits fWaitToDoForce seconds, then awards nCash, spawns the explosion and sound
 * prefabs, destroys itself and applies area damage through SceneManager.ExplodeDamage.
 */
using UnityEngine;

public class WeaponExplode : MonoBehaviour {

    public float fForce;
    public float fRadius;
    public float fWaitToDoForce;
    public int nCash;
    public GameObject explodePref;

    float fWaitTime;

	public GameObject soundObject;

	void OnEnable()
	{
		Invoke("Explode", fWaitToDoForce);
	}

	void Explode()
	{
        UpdateCash.AddCash(nCash);
        UpdateCash.SpawnTextToCash(nCash.ToString(), transform.position);
        


		Instantiate(explodePref, transform.position, transform.rotation);

		Instantiate(soundObject, transform.position, Quaternion.identity);
        Destroy(gameObject);
        Achievments.BlowUpTeacher();
        // Destroy takes effect only after this frame, so transform.position is still valid here.
        SceneManager.ExplodeDamage(fForce, fRadius, transform.position);

	}

}

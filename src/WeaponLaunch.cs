/*
 * Moves a thrown object toward the player or launches it at a fixed point, and on its first player
 * hit spawns effects, awards cash and plays a sound. OnEnable picks the mode: with throwToPosition
 * left at zero it homes each frame on a random player collider in Update; otherwise it is placed
 * at startPosition and pushed by physics toward throwToPosition. Any collision strips its
 * colliders, flags child rigidbodies for near-zero mass and schedules EraseMe, which sends
 * DissolveAndDestroy once.
 */
using UnityEngine;

public class WeaponLaunch : MonoBehaviour {

	public GameObject[] spawnOnHit ;
    public int nCashOnComplete;
	public GameObject player;
    public Vector3 startPosition;
	public Vector3 throwForce;
	public float fMoveSpeed = 1f;
    public Vector3 throwToPosition = Vector3.zero;

	bool bStuck = false;
	float fLerp;

	public eScale scaleType;

	public AudioClip[] hitClips;

    Collider[] colliders;

    bool bDestroyCollidersOnHit = true;
    bool bDestroyRigidbodyOnHit = true;

    bool bHitPlayer = false;
    bool bResetRigidMass = false;
    bool bErasing;

    void OnEnable()
    {
        if (throwToPosition == Vector3.zero)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // The collision handler matches against these player colliders to detect a hit in
            // launch mode.
            colliders = player.GetComponentsInChildren<Collider>();

            // The homing target is one random collider's GameObject, and OnCollisionEnter compares
            // against that object.
            player = colliders[Random.Range(0, colliders.Length)].gameObject;
        }
        else
        {
            transform.position = startPosition;
            player = GameObject.FindGameObjectWithTag("Player");
            colliders = player.GetComponentsInChildren<Collider>();

            player = null;

            transform.LookAt(throwToPosition);

            player = null;

            // Scaling by mass gives the same acceleration whatever the rigidbody's mass.
            rigidbody.AddRelativeForce(throwForce * rigidbody.mass);
        }

       

        // An object that never collides is still erased after 60 seconds, and bErasing stops a
        // repeat call from doing anything.
        Invoke("EraseMe", 60);
    }

	void Update()
	{

		if(!bStuck && player)
		{
			fLerp += Time.deltaTime;
			transform.LookAt(player.collider.bounds.center);

			transform.localPosition += transform.forward*fMoveSpeed*Time.deltaTime;
		}

        // Runs once per hit request and sets every child rigidbody to a tiny mass.
        if (bResetRigidMass)
        {
            bResetRigidMass = false;

            Rigidbody[] rbCheck = gameObject.GetComponentsInChildren<Rigidbody>();

            foreach (Rigidbody rb in rbCheck)
            {
                rb.mass = 0.0001f;
            }
        }
	}

	void OnCollisionEnter(Collision col)
	{

        if (bHitPlayer)
            return;

		if(!bStuck && col.gameObject == player)
		{
            // only happens when we always throw to player, not to a position
            HitPlayer(col.contacts[0].point); 

			bStuck = true;
			// Parenting to the hit collider's transform makes the object ride along with the
			// player.
			transform.parent = col.transform;

			Destroy(rigidbody);

            if (bDestroyCollidersOnHit)
            {
                Collider[] collidersInChildren = gameObject.GetComponentsInChildren<Collider>();

                foreach (Collider c in collidersInChildren)
                {
                    Destroy(c);
                }
            }

            if (bDestroyRigidbodyOnHit)
            {
                bResetRigidMass = true;
            }

            Invoke("EraseMe", 2);

        }
        else
        {
            // In launch mode player is null, so a hit on any stored player collider counts here,
            // using the object's own position.
            foreach (Collider c in colliders)
            {
                if (c == col.collider)
                { 
                    HitPlayer(gameObject.transform.position);

                    break;
                }
            }

            if (bDestroyCollidersOnHit)
            {
                Collider[] collidersInChildren = gameObject.GetComponentsInChildren<Collider>();

                foreach (Collider c in collidersInChildren)
                {
                    Destroy(c);
                }
            }

            if (bDestroyRigidbodyOnHit)
            {
                bResetRigidMass = true;
            }

            Invoke("EraseMe", 2);
        }
	}

    void HitPlayer(Vector3 position)
    {
        bHitPlayer = true;

        for (int i = 0; i < spawnOnHit.Length; i++)
        {
            Instantiate(spawnOnHit[i], position, spawnOnHit[i].transform.rotation);
        }

        UpdateCash.AddCash(nCashOnComplete);
        UpdateCash.SpawnTextToCash(nCashOnComplete.ToString(), position);

        if (hitClips.Length > 0)
            audio.clip = hitClips[Random.Range(0, hitClips.Length)];

        audio.Play();
    }

    void EraseMe()
    {
        if (bErasing)
            return;
        bErasing = true;

        gameObject.SendMessage("DissolveAndDestroy", SendMessageOptions.DontRequireReceiver);
    }

	public enum eScale
	{
		SMALL, MEDIUM, LARGE
	}

}

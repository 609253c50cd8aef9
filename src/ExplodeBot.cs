using UnityEngine;

//This class will set up the explosion animations and count teachers that are killed.
public class ExplodeBot : MonoBehaviour
{

	public float										fSpeed = 5;
	public float[] startX;	
	public GameObject									explodePref;
	public Vector2 minmax;
	public int nCash;
	Transform player;
	Collider[] colliders;
	public GameObject[] spawnOnDeath;
	bool bDestroyed;
	bool bHitPlayer;

	void OnEnable()
	{
		// The player's child colliders are cached here so each collision is matched against all of
		// them.
		player = GameObject.FindGameObjectWithTag("Player").transform;
		colliders = player.GetComponentsInChildren<Collider>();
	}

	void Update()
	{

	}
	
	void OnDestroy()
	{
		// Only a bot that blew up on the player hurts it; cars, other bots and unloading do not.
		if (!bHitPlayer) return;
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		player.SendMessage("Hurt");
	}
	
	void OnCollisionEnter(Collision col)
	{

		// Destroy only takes effect at the end of the frame, so further collisions can still
		// arrive; this flag pays out only once.
		if (bDestroyed) return;
		foreach(Collider cols in colliders)
		{
			if (cols == col.collider)
			{
				Instantiate(explodePref, transform.position, transform.rotation);
				UpdateCash.AddCash(nCash);
				UpdateCash.SpawnTextToCash(nCash.ToString(), transform.position);
				for (int i = 0; i < spawnOnDeath.Length; i++)
				{
					Instantiate(spawnOnDeath[i], transform.position, transform.rotation);
				}
				Destroy(gameObject);
				bDestroyed = true;
				bHitPlayer = true;
				Achievments.BlowUpTeacher();
				return;
			}
		}
		//if we hit a car or another bot, we blow up
		if (col.collider.transform.root.gameObject.GetComponent<Car>() != null || col.collider.transform.root.gameObject.GetComponent<ExplodeBot>() != null)
		{
			// A car or bot hit pays the same cash and spawns the same effects as a player hit.
			Instantiate(explodePref, transform.position, transform.rotation);
			UpdateCash.SpawnTextToCash(nCash.ToString(), transform.position);
			UpdateCash.AddCash(nCash);
			for (int i = 0; i < spawnOnDeath.Length; i++)
			{
				Instantiate(spawnOnDeath[i], transform.position, transform.rotation);
			}
			Destroy(gameObject);
			bDestroyed = true;
			Achievments.BlowUpTeacher();
		}

	}
}

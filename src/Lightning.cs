using UnityEngine;

//This class will pay out cash, set up the lightning blast, hurt the player and count electrocuted teachers.
public class Lightning : MonoBehaviour
{
	public int nCash;
	Transform player;
	public GameObject[] spawnOnDeath;

	void OnEnable()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		// All of this runs on every enable, so re-enabling the object pays out and hurts the
		// player again.
		UpdateCash.AddCash(nCash);
		UpdateCash.SpawnTextToCash(nCash.ToString(), transform.position);
		for (int i = 0; i < spawnOnDeath.Length; i++)
		{
			Instantiate(spawnOnDeath[i], transform.position, transform.rotation);//Lightning blast animation and sound
		}
		player.SendMessage("Hurt");
		Achievments.ElectrocuteTheTeacher();
		SceneManager.ExplodeDamage(50f, 40f, transform.position);


	}
	
}

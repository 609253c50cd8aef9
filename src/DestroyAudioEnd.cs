using UnityEngine;

public class DestroyAudioEnd : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		// Checked every frame, so a source not playing on its first frame destroys the object at
		// once.
		if(this.audio.isPlaying == false)
		{
			Destroy(gameObject);
		}
	}
}

/*
 * Cycles through a fixed list of scenes on each click. The current scene is moved far offscreen
 * with its lights and audio disabled, and the next one is restored to its starting position and
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class CycleScenes : MonoBehaviour 
{
	public GameObject[] scenes;
	
	int nIndex;
	
	Vector3[] scenePositions;
	
	Vector3 offscreenPosition;
	
	
	List<Light[]> sceneLights;
	List<AudioSource[]> sceneAudio;
	
	
	// Use this for initialization
	void Awake () 
	{
		scenePositions = new Vector3[scenes.Length];
		sceneLights	   = new List<Light[]>();
		sceneAudio	   = new List<AudioSource[]>();
		
		for(int i = 0; i < scenes.Length; i++)
		{
			scenePositions[i] = scenes[i].transform.position;
			
			// Passing true also collects components on inactive children.
			sceneLights.Add(scenes[i].GetComponentsInChildren<Light>(true));
			sceneAudio.Add(scenes[i].GetComponentsInChildren<AudioSource>(true));
		}
		
		offscreenPosition = new Vector3(5000, 5000, 0);
	}
	
	void Clicked () 
	{
		scenes[nIndex].transform.position = offscreenPosition;
		
		foreach(Light l in sceneLights[nIndex])
		{
			l.enabled = false;
		}
		
		foreach(AudioSource a in sceneAudio[nIndex])
		{
			a.enabled = false;
		}
		
		nIndex ++;
		// Wraps around, so with three scenes the order is 0, 1, 2, 0.
		if(nIndex >= scenes.Length)
		{
			nIndex = 0;
		}
		scenes[nIndex].SetActive(true);
		scenes[nIndex].transform.position = scenePositions[nIndex];
		
		foreach(Light l in sceneLights[nIndex])
		{
			l.enabled = true;
		}
		
		foreach(AudioSource a in sceneAudio[nIndex])
		{
			a.enabled = true;
		}
	}
}

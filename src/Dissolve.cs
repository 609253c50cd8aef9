/*
 * Dissolves every renderer under this object, including inactive ones. Each material is switched
 * to dissolveShader with one random texture shared by all. The shader value is then moved from 0
 * to 1, or from 1 to 0 when bDissolveForward is false, over about one second. The object is
 * destroyed 0.4 seconds later.
 */
using UnityEngine;
using System.Collections;

// Handles the dissolve for any object.
public class Dissolve : MonoBehaviour
{
	public Texture2D[] dissolveTextures;
	
	public Shader dissolveShader;
	public string dissolveShaderTextureName;
	public string dissolveShaderValueName;
	
	Material[] materials;
	
	public bool bDissolveForward;
	
	public void DissolveAndDestroy()
	{
		bDestroyAfterDissolve = true;
		StartCoroutine(DissolveSelf());
	}
	
	bool bDestroyAfterDissolve = true;
	
	IEnumerator DissolveSelf()
	{
		Texture2D rndDissolveTex = null;
		if(dissolveTextures != null && dissolveTextures.Length > 0)
		{
			rndDissolveTex = dissolveTextures[Random.Range(0, dissolveTextures.Length)];
		}
		
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		int ind = 0;
		foreach(Renderer r in renderers)
		{
			ind += r.materials.Length;
		}
		
		// The first pass counts materials so this array holds exactly one slot per material.
		materials = new Material[ind];
		
		ind = 0;
		foreach(Renderer r in renderers)
		{
			foreach(Material m in r.materials)
			{
				m.shader = dissolveShader;
				
				m.SetTexture(dissolveShaderTextureName, rndDissolveTex);
				materials[ind] = m;
				materials[ind].SetFloat(dissolveShaderValueName, bDissolveForward ? 0 : 1);
				ind++;
			}
		}
		
		if(bDissolveForward)
		{
			float localTimer = 0;
			while(localTimer < 1)
			{
				localTimer += Time.deltaTime;
				// Clamping makes the final value exactly 1. At 30 frames per second the fade takes
				// about 30 steps of roughly 0.033.
				if(localTimer > 1)
				{
					localTimer = 1;
				}
				
				// Each new value is applied after the frame ends, one step per frame.
				yield return new WaitForEndOfFrame();
				
				for(int i = 0; i < materials.Length; i++) 
				{
					materials[i].SetFloat(dissolveShaderValueName, localTimer);
				}
			}	
		}
		else
		{
			float localTimer = 1;
			while(localTimer > 0)
			{
				localTimer -= Time.deltaTime;
				if(localTimer < 0)
				{
					localTimer = 0;
				}
				
				yield return new WaitForEndOfFrame();
				
				for(int i = 0; i < materials.Length; i++) 
				{
					materials[i].SetFloat(dissolveShaderValueName, localTimer);
				}
			}	
		}

		
		if(bDestroyAfterDissolve)
		{
			Invoke("DestroySelf", 0.4f);
		}
	}
	
	void Start () 
	{
	}
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}
}

/*
 * Builds a UITable of character previews from every prefab in the Resources folder
 * characterPrefFolder, one entry every fTimeToPause seconds after an initial one-second wait. Each
 * entry is a clone of templateItem holding a copy of the prefab, posed like
 * templateObjectPlacement and stripped to transforms and render components. objIndex lets OnEnable
 * resume after a deactivation, and the template and this component are destroyed once every prefab
 * is shown.
 */
using UnityEngine;
using System.Collections;

public class PopulateSkinBar : MonoBehaviour {
	public GameObject templateItem;
	public GameObject templateObjectPlacement;
	public string characterPrefFolder;
	public UITable table;
	public ClickedSkin templateClickedScript;
	private int objIndex = 0;
	private bool bStarted = false;
	private Object[] objs;
	
	public float fInterval = 0.2f;
	public float scaleObjs = 1;
	
	void Start() {
		objs = Resources.LoadAll(characterPrefFolder);
		StartCoroutine(SpawnObjects(objs, fInterval, objIndex));
		bStarted = true;
	}
	
	void OnEnable() {
		if(bStarted)
			StartCoroutine(SpawnObjects(objs, fInterval, objIndex));
	}
	
	IEnumerator SpawnObjects(Object[] objs, float fTimeToPause, int indx) {
		yield return new WaitForSeconds(1.0f);
		
		templateItem.SetActive(false);
		for(int i = indx; i < objs.Length; ++i) {
			yield return new WaitForSeconds(fTimeToPause);
			Object t = objs[i];
			GameObject go = null;
			
			GameObject prefObj = (GameObject)Instantiate(t);
			// Set before cloning templateItem so the clone's ClickedSkin refers to this prefab,
			// not to the preview copy.
			templateClickedScript.characterToSpawn = (GameObject)t;
			
			go = (GameObject)Instantiate(templateItem);
			go.name = t.name;
			go.transform.parent = this.transform;
			go.transform.localScale = templateItem.transform.localScale;
			go.transform.localRotation = templateItem.transform.localRotation;
			go.transform.localPosition = templateItem.transform.localPosition;
			
			prefObj.transform.parent = go.transform;
			prefObj.transform.localPosition = templateObjectPlacement.transform.localPosition;
			// Multiplies the prefab's own scale: a prefab at 2 with scaleObjs 0.5 ends at 1.
			prefObj.transform.localScale *= scaleObjs;
			prefObj.transform.localRotation = templateObjectPlacement.transform.localRotation;
			
			prefObj.layer = this.gameObject.layer;
			// Tags are cleared here and on every child below so the "Player" lookups in
			// DecapitateCharacter and SceneManager.ExplodeDamage never find a preview.
			prefObj.tag = "Untagged";
			
			// Joints go before Rigidbodies because a Joint depends on a Rigidbody on its object.
			Joint[] joints = prefObj.GetComponentsInChildren<Joint>(true);
			foreach(Joint j in joints) {
				DestroyImmediate(j);
			}
			
			Rigidbody[] rbs = prefObj.GetComponentsInChildren<Rigidbody>(true);
			foreach(Rigidbody rigid in rbs) {
				DestroyImmediate(rigid);
			}
			
			Collider[] cols = prefObj.GetComponentsInChildren<Collider>(true);
			foreach(Collider c in cols) {
				DestroyImmediate(c);
			}
			
			Component[] components = prefObj.GetComponentsInChildren<Component>(true);
			foreach(Component comp in components) {
				if(comp.GetType() != typeof(Transform) && comp.GetType() != typeof(MeshRenderer) &&
					comp.GetType() != typeof(SkinnedMeshRenderer) && comp.GetType() != typeof(MeshFilter) && comp.GetType() != typeof(Material) && 
					comp.GetType() != typeof(Renderer)) {
					
					DestroyImmediate(comp);
				}
				
			}
			
			if(prefObj.rigidbody != null) {
				prefObj.rigidbody.isKinematic = true;
			}
			
			Transform[] r = prefObj.GetComponentsInChildren<Transform>(true);
			foreach(Transform rig in r) {
				rig.gameObject.layer = this.gameObject.layer;
				rig.gameObject.tag = "Untagged";
			}
			
			table.repositionNow = true;
			go.SetActive(true);
			prefObj.SetActive(true);
			objIndex++;
		}
		
		Destroy(templateItem);
		Destroy(this);
	}
}

/*
 * Fills a UITable with display copies of every prefab loaded from the Resources folder
 * folderWithPrefs, ordered by the number at the start of each name. SpawnObjects adds one entry
 * every fTimeToPause seconds: it sets up the template for the current prefab, clones it, nests a
 * stripped and posed copy of the prefab inside and asks the table to reposition. objIndex counts
 * finished entries, so spawning can resume after a deactivation.
 */
using UnityEngine;
using System.Collections;

public class PopulateScrollview3DModels : MonoBehaviour {
	public string folderWithPrefs;
	public GameObject template;
	public UISprite templateSprite;
	public ClickedItem templateItemScript;
	public ClickedSkin templateSkinScript;
	public UITable table;
	private int objIndex = 0;
	private bool bStarted = false;
	private Object[] objs;
	
	public float fInterval = 0.2f;
	
	void Start() {
		objs = Resources.LoadAll(folderWithPrefs);
		
		
		System.Collections.Generic.List<Object> objectsOrdered = new System.Collections.Generic.List<Object>(objs);
		
		
		
		// Each key is the first prefix of 7, 6, 5, 4 or 3 characters that parses as an int, else
		// the first 2; for "150Rocket" the 7- to 4-character prefixes fail and "150" gives 150,
		// while a name with no numeric prefix keys as 0.
		objectsOrdered.Sort((i1, i2) => { int num1 = 0; int num2 = 0;
			if(i1.name.Length >= 7 && int.TryParse(i1.name.Substring(0,7), out num1)) {
			
			} else if(i1.name.Length >= 6 && int.TryParse(i1.name.Substring(0,6), out num1)) {
			
			} else if(i1.name.Length >= 5 && int.TryParse(i1.name.Substring(0,5), out num1)) {
			
			} else if(i1.name.Length >= 4 && int.TryParse(i1.name.Substring(0 ,4), out num1)) {
			
			} else if(i1.name.Length >= 3 && int.TryParse(i1.name.Substring(0 ,3), out num1)) {
			
			} else
				int.TryParse(i1.name.Substring(0 , 2), out num1);
			if(i2.name.Length >= 7 && int.TryParse(i2.name.Substring(0,7), out num2)) {
			
			} else if(i2.name.Length >= 6 && int.TryParse(i2.name.Substring(0,6), out num2)) {
			
			} else if(i2.name.Length >= 5 && int.TryParse(i2.name.Substring(0,5), out num2)) {
			
			} else if(i2.name.Length >= 4 && int.TryParse(i2.name.Substring(0 ,4), out num2)) {
			
			} else if(i2.name.Length >= 3 && int.TryParse(i2.name.Substring(0 ,3), out num2)) {
			
			} else
				int.TryParse(i2.name.Substring(0 , 2), out num2);
				
			// List.Sort is not stable, so entries with equal keys may appear in any order.
			if(num1 < num2) return -1;
			if(num1 > num2) return 1;
			if(num1 == num2) return 0;
			return 0;
		});
		
		objs = objectsOrdered.ToArray();
		StartCoroutine(SpawnObjects(objs, fInterval, objIndex));
		bStarted = true;
	}
	
	/// <summary>
	/// Deactivating the GameObject stops its coroutines, so this restarts spawning at objIndex;
	/// bStarted keeps the first OnEnable, which runs before Start, from spawning while objs is
	/// still null.
	/// </summary>
	void OnEnable() {
		if(bStarted)
			StartCoroutine(SpawnObjects(objs, fInterval, objIndex));
	}
	
	IEnumerator SpawnObjects(Object[] objs, float fTimeToPause, int indx) {
		template.SetActive(false);
		
		for(int i = indx; i < objs.Length; ++i) {
			
			Object obj = objs[i];
			yield return new WaitForSeconds(fTimeToPause);
			
			// The template is set up before Instantiate so each clone carries this prefab's
			// values.
			templateSprite.alpha = 0.0f;
			if(templateItemScript) {
				templateItemScript.objToActiveOnClick = (GameObject)obj;
				
				string strName = obj.name;
				string strPrice = string.Empty;
				// The price is the run of leading digits: "150Rocket" gives "150" and nPrice 150,
				// while a name starting with a letter gives an empty string and 0.
				foreach(char c in strName) {
					if(c >= '0' && c <= '9') {
						strPrice += c;
					} else {
						break;
					}
				}
				
				int.TryParse(strPrice, out templateItemScript.nPrice);
			}
			
			GameObject go = (GameObject)Instantiate(template);
			GameObject goChild = (GameObject)Instantiate(obj);
			
			Collider[] cols = goChild.GetComponentsInChildren<Collider>(true);
			foreach(Collider c in cols) {
				DestroyImmediate(c);
			}
			go.SetActive(true);
			goChild.SetActive(true);
			
			#region Disable components
			WeaponLaunch weaponLaunch = goChild.GetComponent<WeaponLaunch>();
			WeaponExplode weaponExplode = goChild.GetComponent<WeaponExplode>();
			Car car = goChild.GetComponent<Car>();
			Lightning lightning = goChild.GetComponent<Lightning>();
			ExplodeBot explodeBot = goChild.GetComponent<ExplodeBot>();
			if(weaponLaunch != null)
				weaponLaunch.enabled = false;
			if(weaponExplode != null)
				weaponExplode.enabled = false;
			if(car != null)
				car.enabled = false;
			if(lightning != null)
				lightning.enabled = false;
			if(explodeBot != null)
				explodeBot.enabled = false;
			#endregion
			
			goChild.layer = go.layer;
			// The layer is set on every child transform because GameObject.layer does not carry
			// over to children.
			Transform[] t = goChild.GetComponentsInChildren<Transform>(true);
			foreach(Transform tt in t) {
				tt.gameObject.layer = go.layer;
			}
			goChild.transform.parent = go.transform;
			goChild.transform.localPosition = new Vector3(0,0,0);
			goChild.transform.localRotation = Quaternion.identity;
			goChild.transform.localScale = new Vector3(80, 80, 80);
			go.transform.parent = this.transform;
			go.transform.localScale = template.transform.localScale;
			go.transform.localRotation = template.transform.localRotation;
			go.transform.localPosition = template.transform.localPosition;
			
			// point is the mean of the renderer bounds centres, taken before the turn and shift,
			// so both rotations pivot about it; centres at (0,0,0) and (2,0,0) give (1,0,0).
			Renderer[] renders = goChild.GetComponentsInChildren<Renderer>(true);
			Vector3 point = Vector3.zero;
			foreach(Renderer r in renders) {
				point += r.bounds.center;
			}
			
			Rigidbody[] rigidbodies = goChild.GetComponentsInChildren<Rigidbody>(true);
			foreach(Rigidbody r in rigidbodies) {
				r.isKinematic = true;
				Destroy(r);
			}
			point /= renders.Length;
			goChild.transform.RotateAround(point, Vector3.up, 90);
			goChild.transform.localPosition += new Vector3(0, 0, 60);
			goChild.transform.RotateAround(point, Vector3.forward, 45);
			go.name = goChild.name;
			// Instantiate appends "(Clone)", 7 characters, so "Wheel(Clone)" becomes "Wheel".
			if(go.name.EndsWith("(Clone)"))
				go.name = go.name.Substring(0, go.name.Length-7);
			
			#region /*Scale up so it is easier to click*/
			if(weaponLaunch != null) {
				switch(weaponLaunch.scaleType) {
					case (WeaponLaunch.eScale.LARGE):
					case (WeaponLaunch.eScale.MEDIUM):
						break;
					
					case (WeaponLaunch.eScale.SMALL):
							// Only SMALL launch weapons are doubled; LARGE and MEDIUM keep the
							// scale of 80.
							goChild.transform.localScale *= 2;
						break;
				}
			}
			#endregion
			
			// Strips everything except transforms, mesh filters and renderers so no game script runs
			// inside the shop.
			Component[] components = goChild.GetComponentsInChildren<Component>(true);
			foreach(Component comp in components) {
				// Types are compared exactly, so a subclass of a listed type is still destroyed.
				if(comp.GetType() != typeof(Transform) && comp.GetType() != typeof(MeshRenderer) &&
					comp.GetType() != typeof(SkinnedMeshRenderer) && comp.GetType() != typeof(MeshFilter) && comp.GetType() != typeof(Material) && 
					comp.GetType() != typeof(Renderer)) {
					
					DestroyImmediate(comp);
				}
				
			}
			
			table.repositionNow = true;
			// Advanced only once an entry is complete, so a restart from OnEnable does not repeat
			// it.
			objIndex++;
		}
		
		// Removing the component after the last entry means later enables spawn nothing more.
		Destroy(this);
	}
}

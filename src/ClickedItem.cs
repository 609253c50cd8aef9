/*
 * Shop button for a spawnable item that reads ownership and the equipped choice from
 * CryptoPlayerPrefs. Equip shares the choice through SceneManager's static fields. Clicked either
 * buys the item or, once it is owned, spawns a copy through ClickedInScene. ClickedInScene also
 * counts spawns toward a full-screen ad.
 */
using UnityEngine;

public class ClickedItem : MonoBehaviour 
{
	public GameObject objToActiveOnClick;
	
	public int nPrice;
	
	public UILabel priceLabel;
	
	public Vector2 randomX = new Vector2(-12, 12);
	public Vector2 randomY = new Vector2(10, 12);
	
	public bool usePrefPosition;
	public bool usePrefZ;
	public bool usePrefY;
	
	// Use this for initialization
	void Awake () 
	{
		if(gameObject.name == "500")
		{
			CryptoPlayerPrefs.SetInt("500", 1);
		}
		
		// Applies to the item named "500", or to an owned Weapon that is the saved choice, or to
		// any owned Weapon when nothing is saved ("Def").
		if(gameObject.name == "500" || (gameObject.tag == "Weapon" && CryptoPlayerPrefs.GetInt(gameObject.name) > 0 && (CryptoPlayerPrefs.GetString("WeaponEquiped", "Def") == gameObject.name || CryptoPlayerPrefs.GetString("WeaponEquiped", "Def") == "Def")))
		{
			string weaponEquiped = CryptoPlayerPrefs.GetString("WeaponEquiped", "Def");
			Equip();
			// Equip overwrites the saved name, so restoring it here lets Awake fill SceneManager
			// without changing the player's stored choice.
			CryptoPlayerPrefs.SetString("WeaponEquiped", weaponEquiped);
		}
		
		Invoke("DelayAwake", 0.2f);
	}
	
	void DelayAwake()
	{
		Car c = objToActiveOnClick.GetComponent<Car>();
		ExplodeBot e = objToActiveOnClick.GetComponent<ExplodeBot>();
		
		WeaponExplode w = objToActiveOnClick.GetComponent<WeaponExplode>();
		
		WeaponLaunch l = objToActiveOnClick.GetComponent<WeaponLaunch>();
		Lightning t = objToActiveOnClick.GetComponent<Lightning>();
		
		// The price comes from whichever of these components is present. Later checks win, so
		// Lightning overrides the others if several are present.
		if(c != null)
		{
			nPrice = c.nCash;
		}
		if(e != null)
		{
			nPrice = e.nCash;
		}
		
		if(w != null)
		{
			nPrice = w.nCash;
		}
		if(l != null)
		{
			nPrice = l.nCashOnComplete;
		}
		
		if(t != null)
		{
			nPrice = t.nCash;
		}
		
		// For example, nCash 3 becomes 1500 and shows as "$1500".
		nPrice *= 500;
		
		//SetPrice
		priceLabel.text = "$" + nPrice;
		priceLabel.transform.localScale *= 0.7f;
		
		if(gameObject.name == "500")
		{
			CryptoPlayerPrefs.SetInt("500", 1);
		}
		
		// This repeats Awake's equip for owned weapons, but this time the saved name stays set.
		if(gameObject.tag == "Weapon" && CryptoPlayerPrefs.GetInt(gameObject.name) > 0)
		{
			if((CryptoPlayerPrefs.GetString("WeaponEquiped", "Def") == gameObject.name) || CryptoPlayerPrefs.GetString("WeaponEquiped", "Def") == "Def")
			{
				Equip();
			}
		}

		
	}
	
	public void UpdateName()
	{
		priceLabel.text = "$" + nPrice;
	}
	
	void Equip()
	{
		SceneManager.objectToSpawn = objToActiveOnClick;
		SceneManager.clickedItem = this;
		CryptoPlayerPrefs.SetString("WeaponEquiped", gameObject.name);
	}
	
	void Clicked() 
	{
		if(CryptoPlayerPrefs.GetInt(gameObject.name) > 0)
		{
			Equip();
			
			Transform playerTr = GameObject.FindGameObjectWithTag("Player").transform;
			Vector3 position = objToActiveOnClick.transform.position;
			if(usePrefPosition == false)
			{
				// The default spawn spot is 12 units either side of the player along its right
				// axis and 10 to 12 units along its up axis.
				position = playerTr.position + playerTr.right * Random.Range(randomX.x, randomX.y) + playerTr.up * Random.Range(randomY.x, randomY.y);
			}
			if(usePrefZ)
			{
				position.z = objToActiveOnClick.transform.position.z;
			}
			if(usePrefY)
			{
				position.y = objToActiveOnClick.transform.position.y;
			}
			
			WeaponLaunch w = objToActiveOnClick.GetComponent<WeaponLaunch>();
			if(w)
			{
				position = playerTr.position;
			}
            ClickedInScene(position);
		}
		else
		{
			if(UpdateCash.GetCash() >= nPrice)
			{
				UpdateCash.Purchase(nPrice);
				
				Equip();
				
				// A purchase only equips the item and marks it owned. Spawning takes a later
				// click.
				CryptoPlayerPrefs.SetInt(gameObject.name, 1);
			}
		}
	}
	public void ClickedInScene(Vector3 point)
	{
		PPPromoBinding.triggerCustomEvent("SpawnObject");
		
		if(CryptoPlayerPrefs.GetInt("AdRemoval") <= 0)
		{
			CryptoPlayerPrefs.SetInt("SpawnSceneItem", CryptoPlayerPrefs.GetInt("SpawnSceneItem") + 1);
			// The counter goes from 50 to 51 on the 51st spawn, then resets, so one ad shows per
			// 51 spawns. The argument is false with a 1 in 12 chance.
			if(CryptoPlayerPrefs.GetInt("SpawnSceneItem") > 50)
			{
				CryptoPlayerPrefs.SetInt("SpawnSceneItem", 0);
				print("showing chartboost");
				AdsManager.ShowFullScreenAd(!(Random.Range(0, 12) == 0));
			}
		}
		
		Vector3 position = objToActiveOnClick.transform.position;
		if(usePrefPosition == false)
		{
			position = point;
		}
		if(usePrefZ)
		{
			position.z = objToActiveOnClick.transform.position.z;
		}
		if(usePrefY)
		{
			position.y = objToActiveOnClick.transform.position.y;
		}

        WeaponLaunch w = objToActiveOnClick.GetComponent<WeaponLaunch>();
        if (w)
		{
			// The weapon is aimed at the raw point, before the prefab-position overrides above are
			// applied.
			w.throwToPosition = point;
		}
		
		GameObject go = (GameObject)Instantiate(objToActiveOnClick, position, objToActiveOnClick.transform.rotation);
		go.SetActive(true);
		
		if(go.rigidbody != null)
		{
			go.rigidbody.drag = 0;
			go.rigidbody.angularDrag = 0.05f;
		}
		
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);
		foreach(Renderer r in renderers)
		{
			if(r.collider == null)
			{
				r.gameObject.AddComponent<BoxCollider>();
			}
			
			// Each mesh collider is removed at once and replaced by a box, and every renderer
			// without a collider gets a box too.
			if(r.GetComponent<MeshCollider>() != null)
			{
				DestroyImmediate(r.GetComponent<MeshCollider>());
				
				r.gameObject.AddComponent<BoxCollider>();
			}
		}
		
		WeaponExplode s = objToActiveOnClick.GetComponent<WeaponExplode>();
		if(s != null)
		{
			// A WeaponExplode copy is raised 1.5 units along its own up axis.
			go.transform.localPosition += go.transform.up * 1.5f;
		}
	}
}

/*
 * Runs the main scene: Start grants 500 starting cash on first launch and applies a stored
 * ad-removal purchase, while Update turns finished touches on the world into scene clicks that
 * open the menu tweens, and Escape quits. ExplodeDamage pushes every rigidbody in a sphere and
 * passes damage to the player's CarDamage.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {
	public static GameObject objectToSpawn;
	public static ClickedItem clickedItem = null;
	public GameObject world;
	
	public TweenPosition[] guiTween;
	public Camera guiCamera;
	void Start() {
		#region Check if first enter
		if(CryptoPlayerPrefs.GetInt("FirstEnter") == 0) {
			CryptoPlayerPrefs.SetInt("FirstEnter", 1);
			UpdateCash.SetCash(500);
		}
		#endregion
		
		#region AdRemoval
		if(CryptoPlayerPrefs.GetInt("AdRemoval") >= 1) {
			PPPromoBinding.applicationDidLaunchDontShowAdPromos();
			PPPromoBinding.userDidPurchaseAdRemoval();
		}
		#endregion
	}
	
	void ClickedInScene(Vector3 point) {
		if(clickedItem != null) {
			clickedItem.ClickedInScene(point);
		}
	}
	
	void Update() {
		bool bTouch = false;
		foreach(Touch t in Input.touches) {
			bTouch = true;
			if(t.phase == TouchPhase.Ended) {
				//Raycast
				Ray ray = camera.ScreenPointToRay(t.position);
				Ray guiRay = guiCamera.ScreenPointToRay(t.position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit)) {
					if(!Physics.Raycast(guiRay)) {
						ClickedInScene(hit.point);
					
						//Open menu
						foreach(TweenPosition tween in guiTween) {
							tween.enabled = true;
							tween.Play(true);
						}
					}
				}
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	public static void ExplodeDamage(float fForce, float fRadius, Vector3 position) {
		Collider[] cols = Physics.OverlapSphere(position, fRadius);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		bool bPlayerHit = false;
		foreach(Collider c in cols) {
			if(c.rigidbody)
				c.rigidbody.AddExplosionForce(fForce, position, fRadius, 3f);
			// Any collider on the player's layer counts, not only the player's own, and the
			// player's body gets one extra push at the end however many hit.
			if(c.gameObject.layer == player.layer) {
				CarDamage playersCarDamage = player.GetComponent<CarDamage>();
				bPlayerHit = true;
				
				if(playersCarDamage != null) {
					Vector3 colPosition = c.ClosestPointOnBounds(position);
					Vector3 direction = colPosition - position;
					direction = direction.normalized;
					
					Vector3 a = colPosition - position;
					// b - a points away from the centre with length fRadius minus the distance:
					// radius 10, distance 4 and fForce 300 give 6 * 10, a length of 60.
					Vector3 b = a.normalized * fRadius;
					playersCarDamage.ExternalCollision((b-a) * (fForce/30), new Vector3[] {colPosition}, direction, fForce/20, 0);
					
				}
			}
		}
		
		if(bPlayerHit) {
			player.rigidbody.AddExplosionForce(fForce, position, fRadius, 3f);
		}
		
	}
}

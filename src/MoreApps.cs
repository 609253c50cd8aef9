/*
 * A click calls PPPromoBinding.moreGreatApps and does nothing else.
 */
using UnityEngine;

public class MoreApps : MonoBehaviour {
	void Clicked() {
		PPPromoBinding.moreGreatApps();
	}
}

// Stand-in for the PPPromo promo/ad SDK binding: logs each call.
using UnityEngine;

public static class PPPromoBinding
{
	public static void applicationDidLaunchDontShowAdPromos() { Debug.Log("PPPromo: applicationDidLaunchDontShowAdPromos"); }
	public static void userDidPurchaseAdRemoval() { Debug.Log("PPPromo: userDidPurchaseAdRemoval"); }
	public static void triggerCustomEvent(string name) { Debug.Log("PPPromo: triggerCustomEvent " + name); }
	public static void moreGreatApps() { Debug.Log("PPPromo: moreGreatApps"); }
}

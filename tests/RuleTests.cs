// The rules and branches that the jobs rest on.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the conditions the jobs rest on: the spawn counter's ad threshold and reset, where a
/// thrown weapon comes down, how far a blast reaches, what sets a bot off, how the skin bar carries
/// on after being hidden, and the random skin's fallback. Some facts call
/// SceneManager.ExplodeDamage or ClickedInScene directly, so an effect lands at an exact point
/// instead of wherever a tap would put it.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void EveryFiftyFirstSpawnShowsAnAdUnlessAdsAreRemoved()
	{
		Run("wait 2");
		CryptoPlayerPrefs.SetInt("SpawnSceneItem", 49);
		// From 49, one tap shows no ad and the next shows one and resets the counter to 0; with
		// AdRemoval saved, a tap from 50 shows none and leaves 50.
		Run("tap 320 480");
		Assert.Equal(0, Count("AdsManager: full-screen ad"));
		Run("tap 320 480");
		Assert.Equal(1, Count("AdsManager: full-screen ad"));
		Assert.Equal(0, CryptoPlayerPrefs.GetInt("SpawnSceneItem"));
		CryptoPlayerPrefs.SetInt("AdRemoval", 1);
		CryptoPlayerPrefs.SetInt("SpawnSceneItem", 50);
		Run("tap 320 480");
		Assert.Equal(1, Count("AdsManager: full-screen ad"));
		Assert.Equal(50, CryptoPlayerPrefs.GetInt("SpawnSceneItem"));
	}

	[Fact]
	public void ThrownWeaponFliesFromItsStartToTheTapAndPaysOnce()
	{
		Run("wait 2");
		int cash = Cash;
		Run("tap 320 480", "wait 1");
		var rocket = Find("500(Clone)").transform;
		// A thrown rocket has no parent and is at z -1.1, to two decimals, after a second.
		Assert.Null(rocket.parent);
		Assert.Equal(-1.1f, rocket.position.z, 2);
		Assert.Equal(cash + 1, Cash);
	}

	[Fact]
	public void ExplosionPushesBodiesInsideItsRadiusOnly()
	{
		Buy("2500Car");
		Run("tap 320 200", "tap 40 200", "wait 2");
		var cars = Spawned("2500Car(Clone)");
		// A blast centred one unit above the first car moves it but leaves the second car, spawned
		// at another tap point, still.
		SceneManager.ExplodeDamage(300, 2, cars[0].transform.position + Vector3.up);
		Assert.NotEqual(Vector3.zero, cars[0].rigidbody.velocity);
		Assert.Equal(Vector3.zero, cars[1].rigidbody.velocity);
	}

	[Fact]
	public void BotExplodesOnACarButNotOnTheGround()
	{
		Buy("2500Car");
		Run("tap 320 200", "wait 2");
		var car = Spawned("2500Car(Clone)")[0];
		UpdateCash.AddCash(5000);
		Run("click 1500Bot");
		int cash = Cash;
		// One bot is placed on the ground point and one two units above the car; after a second
		// one clone is left and 3 has been paid, so only the one on the car went off.
		SceneManager.clickedItem.ClickedInScene(new Vector3(20, -1, -8));
		SceneManager.clickedItem.ClickedInScene(car.transform.position + Vector3.up * 2);
		Run("wait 1");
		Assert.Single(Spawned("1500Bot(Clone)"));
		Assert.Equal(cash + 3, Cash);
	}

	[Fact]
	public void SkinBarResumesFillingAfterBeingHiddenAndShown()
	{
		Run("wait 1.3");
		Find("SkinBar").SetActive(false);
		Run("wait 2");
		// While the bar is hidden there is still just one 0Dummy; once it is shown again it goes
		// on to add 250Ninja after it.
		Assert.Single(Host.Find("0Dummy"));
		Find("SkinBar").SetActive(true);
		Run("wait 2");
		Assert.Equal(new[] { "0Dummy", "250Ninja" }, Find("SkinBar").GetComponentsInChildren<ClickedSkin>().Select(s => s.name));
	}

	[Fact]
	public void RandomSkinFallsBackToTheUserListWhenThePlayerHasNone()
	{
		// For a player without a skin the username switches to a name from the user list and a
		// skin loads with no error; Dispose restores the server's players.
		SkinServer.Players = new[] { "NoSkinPlayer" };
		Run("click SkinButton ClickedRandom", "wait 0.2");
		Assert.Contains(Find("Username").GetComponent<UILabel>().text, new[] { "Alex", "Notch", "Steve" });
		Assert.NotEqual("Default", Scene.skin.mainTexture.name);
		Assert.False(Find("SkinError").activeSelf);
		SkinServer.Players = new[] { "Alex" };
		// Resetting the name makes the next check prove that a fresh download happened.
		Scene.skin.mainTexture.name = "Default";
		Run("click SkinButton ClickedRandom", "wait 0.2");
		Assert.Equal("Alex", Find("Username").GetComponent<UILabel>().text);
		Assert.NotEqual("Default", Scene.skin.mainTexture.name);
	}
}

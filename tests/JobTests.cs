// One test a job of ../shared/JOBS.md, from the start of the example's scene.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact drives the freshly built scene, either through the base class's text commands (wait,
/// tap, click, key, text, alert, drag) or by sending messages and saving values directly. It then
/// checks cash, saved counters, lines counted in the host's log, and the state or pose of named
/// objects. Facts that need a weapon other than the first go through Buy, which adds 5000 cash
/// first so the price never blocks the purchase. Some facts call Scene.Build again on the same data
/// folder to see what a restart keeps. The last fact drives MeshBlur on its own, with no commands.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void FirstStartGrantsCashOnceAndSavedAdRemovalTellsPromo()
	{
		// A fresh data folder holds 500 after one frame.
		Host.Frame();
		Assert.Equal(500, Cash);
		UpdateCash.SetCash(20);
		// Rebuilding on the same folder keeps the saved 20, and the label shows $20 rather than
		// $520, so the 500 is not granted a second time.
		Scene.Build(data);
		Host.Frame();
		Assert.Equal("$20", Find("CashLabel").GetComponent<UILabel>().text);
		Assert.Equal(0, Count("PPPromo: userDidPurchaseAdRemoval"));
		CryptoPlayerPrefs.SetInt("AdRemoval", 1);
		// With AdRemoval saved as 1, the next start logs each of the two promo calls exactly once.
		Scene.Build(data);
		Host.Frame();
		Assert.Equal(1, Count("PPPromo: applicationDidLaunchDontShowAdPromos"));
		Assert.Equal(1, Count("PPPromo: userDidPurchaseAdRemoval"));
	}

	[Fact]
	public void TapOnTheWorldSpawnsTheWeaponAndOpensTheMenuButNotOnTheGui()
	{
		// The selected weapon is 500, so one tap gives one 500(Clone) and a spawn counter of 1.
		Run("wait 2", "tap 320 480");
		Assert.Single(Spawned("500(Clone)"));
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("SpawnSceneItem"));
		// A tap at 80 40 lands on the GUI: the menu ends at x = -250, and the counter staying at 1
		// shows that nothing was spawned.
		Run("wait 1", "tap 80 40");
		Assert.Equal(new Vector3(-250, 0, 0), Find("Menu").transform.localPosition);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("SpawnSceneItem"));
		Run("key Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void ShopListsWeaponsByLeadingDigitsWithTheirOwnPrices()
	{
		Run("wait 2");
		var items = Find("Shop").GetComponentsInChildren<ClickedItem>();
		// Order follows each name's leading number, 500 before 1000, unlike string order, which
		// would put 1000Bomb first, and each label shows that number as the price.
		Assert.Equal(new[] { "500", "1000Bomb", "1500Bot", "2000Lightning", "2500Car" }, items.Select(i => i.name));
		Assert.Equal(new[] { "$500", "$1000", "$1500", "$2000", "$2500" }, items.Select(i => i.priceLabel.text));
		Assert.All(items, i => Assert.Equal(i.transform, i.priceLabel.transform.parent));
		Assert.All(items.SelectMany(i => i.GetComponentsInChildren<MeshRenderer>()), r => Assert.NotNull(r.GetComponent<MeshFilter>()));
		// Before any purchase the first weapon is selected and saved as owned, 1 under its own
		// name.
		Assert.Equal("500", SceneManager.objectToSpawn.name);
		Assert.Equal(1, CryptoPlayerPrefs.GetInt("500"));
	}

	[Fact]
	public void ShopButtonBuysOnlyWithEnoughCashAndSpawnsWhatIsOwned()
	{
		Run("wait 2");
		int cash = Cash;
		// With less than 1000 cash, the click changes neither the cash nor the selected weapon.
		Run("click 1000Bomb");
		Assert.Equal(cash, Cash);
		Assert.Equal("500", SceneManager.objectToSpawn.name);
		// Topping up to exactly 1000 means a successful purchase must leave 0.
		UpdateCash.AddCash(1000 - cash);
		Run("click 1000Bomb");
		Assert.Equal(0, Cash);
		Assert.Equal("1000Bomb", SceneManager.objectToSpawn.name);
		// The purchase only selects the weapon; nothing is spawned yet.
		Assert.Empty(Spawned("1000Bomb(Clone)"));
		// A click on an owned weapon spawns it, here at a height of at least 10.
		Run("click 1000Bomb");
		Assert.True(Spawned("1000Bomb(Clone)")[0].transform.position.y >= 10);
	}

	[Fact]
	public void HomingWeaponPaysOnceWithFlyingTextSticksAndDissolves()
	{
		Run("wait 2");
		int cash = Cash;
		// The outcome asserted below depends on this seed, set after the two-second wait.
		UnityEngine.Random.seed = 2;
		Run("click 500", "wait 1");
		var rocket = Find("500(Clone)");
		// The rocket is attached one level below the player's transform.
		Assert.Equal(Player.transform, rocket.transform.parent.parent);
		Assert.Equal(cash + 1, Cash);
		Assert.Equal(1, Count("500(Clone) plays thud"));
		var text = Spawned("FloatingText(Clone)")[0];
		Assert.Equal("$1", text.GetComponent<UILabel>().text);
		Run("wait 1");
		// One second later the floating text sits exactly on the cash label.
		Assert.Equal(Find("CashLabel").transform.position, text.transform.position);
		Run("wait 4");
		// After five seconds in all, both the text and the rocket test false, and the cash still
		// shows only the single payment.
		Assert.False(text);
		Assert.False(rocket);
		Assert.Equal(cash + 1, Cash);
	}

	[Fact]
	public void BombExplodesAfterItsDelayPayingAndDentingThePlayer()
	{
		Buy("1000Bomb");
		int cash = Cash;
		var body = Player.GetComponentsInChildren<MeshFilter>()[0];
		// Vertices from before the blast, kept to compare with those after it.
		var shape = body.mesh.vertices;
		// The fuse ends between 1.5 and 2.1 seconds: nothing is paid at 1.5, while at 2.1 the bomb
		// is gone and 2 has been paid.
		Run("tap 320 553", "wait 1.5");
		Assert.Equal(cash, Cash);
		Run("wait 0.6");
		Assert.Empty(Spawned("1000Bomb(Clone)"));
		Assert.Equal(cash + 2, Cash);
		Assert.NotEqual(shape, body.mesh.vertices);
		Assert.Single(Spawned("BombSound(Clone)"));
		// The bomb sound object is gone 1.5 seconds after the blast.
		Run("wait 1.5");
		Assert.Empty(Spawned("BombSound(Clone)"));
	}

	[Fact]
	public void BotTouchingThePlayerExplodesOnceAndHurtsIt()
	{
		Buy("1500Bot");
		int cash = Cash, hits = Hits;
		// Within half a second the bot is gone; one explosion, one hit and one BlowUpTeacher line
		// show that it went off once.
		Run("tap 320 518", "wait 0.5");
		Assert.Empty(Spawned("1500Bot(Clone)"));
		Assert.Single(Spawned("Explosion(Clone)"));
		Assert.Equal(cash + 3, Cash);
		Assert.Equal(hits + 1, Hits);
		Assert.Equal(1, Count("BlowUpTeacher"));
	}

	[Fact]
	public void LightningPaysHurtsAndCountsAnElectrocution()
	{
		Buy("2000Lightning");
		int cash = Cash, hits = Hits, count = CryptoPlayerPrefs.GetInt("TeachersElectrocuted");
		// No wait follows the tap: the payment, the hit and the counter all change within this one
		// command.
		Run("tap 320 480");
		Assert.Equal(cash + 4, Cash);
		Assert.Equal(hits + 1, Hits);
		Assert.Equal(count + 1, CryptoPlayerPrefs.GetInt("TeachersElectrocuted"));
	}

	[Fact]
	public void CarFallsOntoTheGroundWithTurningWheels()
	{
		Buy("2500Car");
		Run("tap 320 900", "wait 4");
		var car = Spawned("2500Car(Clone)")[0];
		// The height is checked to two decimals; zero velocity after four seconds shows the car
		// has come to rest.
		Assert.Equal(-0.2f, car.transform.position.y, 2);
		Assert.Equal(Vector3.zero, car.rigidbody.velocity);
		// A nonzero z in the first wheel's local rotation shows it has turned away from identity,
		// whose z is 0.
		Assert.NotEqual(0, car.GetComponentsInChildren<WheelSpin>()[0].transform.localRotation.z);
	}

	[Fact]
	public void HurtSoundsEveryFewHitsWithIdleSoundsAndHitCountAchievements()
	{
		Host.Frame();
		for (int i = 0; i < 5; i++) Player.SendMessage("Hurt");
		// Five hurts give one ouch or argh in total, while HitTeacher1Time is logged for every one
		// of them.
		Assert.Equal(1, Count("plays ouch") + Count("plays argh"));
		Assert.Equal(5, Count("HitTeacher1Time"));
		CryptoPlayerPrefs.SetInt("PlayerHitTimes", 99);
		// From a saved 99, the first hurt does not log the 100-hit achievement and the second
		// does, so it appears only once the count already stands at 100.
		Player.SendMessage("Hurt");
		Assert.Equal(0, Count("HitTeacher100Time"));
		Player.SendMessage("Hurt");
		Assert.Equal(1, Count("HitTeacher100Time"));
		Assert.Equal(0, Count("HitTeacher200Time"));
		Run("wait 30");
		Assert.True(Count("plays idle") > 0);
	}

	[Fact]
	public void SkinButtonBuysByItsNameAndReplacesTheCharacter()
	{
		Run("wait 2");
		var old = Player;
		var button = Find("250Ninja").GetComponent<ClickedSkin>();
		Assert.Equal("$250", button.priceLabel.text);
		Assert.All(button.GetComponentsInChildren<MeshRenderer>(), r => Assert.NotNull(r.GetComponent<MeshFilter>()));
		int cash = Cash, hits = Hits;
		// The swap takes no more than 0.3 seconds, and the new character, found by the Player tag,
		// counts as one hit.
		Run("click 250Ninja", "wait 0.3");
		Assert.Equal(cash - 250, Cash);
		Assert.False(old);
		Assert.Equal("250Ninja(Clone)", Player.name);
		Assert.Equal(Find("CharacterParent").transform, Player.transform.parent);
		Assert.Equal(hits + 1, Hits);
	}

	[Fact]
	public void ResetButtonPutsTheCharacterBack()
	{
		Run("wait 1");
		Player.transform.position = new Vector3(5, 1, 0);
		Run("click ResetButton");
		// The stub's Vector3 equality is approximate: any position closer than 1e-5 to zero
		// passes.
		Assert.Equal(Vector3.zero, Player.transform.position);
	}

	[Fact]
	public void DecapitateButtonDropsTheHead()
	{
		var head = Player.GetComponent<Decapitate>().head;
		// One second after the click the head has no parent, no joints beneath it and is lower
		// than 4.6.
		Run("click DecapitateButton", "wait 1");
		Assert.Null(head.transform.parent);
		Assert.Empty(head.GetComponentsInChildren<Joint>());
		Assert.True(head.transform.position.y < 4.6f);
	}

	[Fact]
	public void ScenesButtonBringsTheNextSceneAndWraps()
	{
		GameObject a = Find("SceneA"), b = Find("SceneB");
		Run("click ScenesButton", "wait 3");
		Assert.Equal(new Vector3(0, 0, 40), b.transform.position);
		Assert.True(b.activeSelf && b.GetComponent<Light>().enabled && Count("SceneB plays") > 0);
		Assert.Equal(new Vector3(5000, 5000, 0), a.transform.position);
		Assert.False(a.GetComponent<Light>().enabled || a.GetComponent<AudioSource>().isPlaying);
		// A second click with no wait already brings SceneA back to the front, so the cycle
		// returns to A.
		Run("click ScenesButton");
		Assert.Equal(new Vector3(0, 0, 40), a.transform.position);
	}

	[Fact]
	public void SkinByNameIsDownloadedOrShowsTheErrorAndQuitRestoresTheDefault()
	{
		Run("text Username Steve", "click SkinButton");
		// A downloaded skin is 64x32 with point filtering and no longer carries the name Default.
		Assert.Equal("64x32 Point", Scene.skin.mainTexture.width + "x" + Scene.skin.mainTexture.height + " " + Scene.skin.mainTexture.filterMode);
		Assert.NotEqual("Default", Scene.skin.mainTexture.name);
		Assert.False(Find("SkinError").activeSelf);
		// A name the server does not know shows the error object.
		Run("text Username Nobody", "click SkinButton");
		Assert.True(Find("SkinError").activeSelf);
		Run("key Escape");
		Assert.Equal("Default", Scene.skin.mainTexture.name);
	}

	[Fact]
	public void FreeGoldShowsWhileAVideoIsReadyAndPaysForIt()
	{
		Run("wait 1");
		Assert.True(Find("VideoBadge").activeSelf);
		Assert.Equal(1, Count("Toast: Video available!"));
		int cash = Cash;
		Run("click FreeGoldButton");
		Assert.Equal(cash + 800, Cash);
		Assert.Equal(1, Count("Toast: You gained 800 Gold"));
		// No pays nothing; Yes pays another 800, giving cash + 1600.
		Run("alert No");
		Assert.Equal(cash + 800, Cash);
		Run("alert Yes");
		Assert.Equal(cash + 1600, Cash);
		// The badge follows the flag within 0.1 seconds; Dispose sets the flag back to true for
		// the next fact.
		AdsManager.videoReady = false;
		Run("wait 0.1");
		Assert.False(Find("VideoBadge").activeSelf);
	}

	[Fact]
	public void FeedbackOpensTheComposerOnceForQuickPresses()
	{
		// Two presses in the same command sequence open the composer once; a press after another
		// second opens it again, two times in all.
		Run("click FeedbackButton Email", "click FeedbackButton Email", "wait 1");
		Assert.Equal(1, Count("Email composer: to support@feedback.example"));
		Run("click FeedbackButton Email", "wait 1");
		Assert.Equal(2, Count("Email composer"));
	}

	[Fact]
	public void MoreAppsOpensThePromoList()
	{
		Run("click MoreAppsButton");
		Assert.Equal(1, Count("PPPromo: moreGreatApps"));
	}

	[Fact]
	public void ScreenshotKeyWritesOnePngOfEachResolutionWhilePaused()
	{
		// The key sets timeScale to 0 at once, and it is back at 1 a second later.
		Run("key Tab");
		Assert.Equal(0, Time.timeScale);
		Run("wait 1");
		Assert.Equal(1, Time.timeScale);
		// In a PNG, bytes 18-19 and 22-23 are the low halves of the big-endian width and height in
		// the IHDR chunk, enough for these sizes; the sizes are sorted as strings, which puts
		// 1242x2208 first.
		var sizes = Directory.GetFiles(Path.Combine(data, "screenshots")).Select(File.ReadAllBytes).Select(b => (b[18] << 8 | b[19]) + "x" + (b[22] << 8 | b[23]));
		Assert.Equal(new[] { "1242x2208", "640x1136", "640x960", "750x1334", "768x1024" }, sizes.OrderBy(s => s));
	}

	[Fact]
	public void LockShowsUntilTheItemsUnlockIsSaved()
	{
		Run("wait 2");
		Assert.False(Find("DefaultItemLock").activeSelf);
		Assert.True(Find("PremiumItemLock").activeSelf);
		// Saving the unlock is enough: within two seconds the lock hides with no other event.
		CryptoPlayerPrefs.SetInt("PremiumItem", 1);
		Run("wait 2");
		Assert.False(Find("PremiumItemLock").activeSelf);
	}

	[Fact]
	public void StartingItemsAreEquippedAndAnUnknownIdIsWarned()
	{
		Host.Frame();
		var equipment = Find("Equipment").GetComponent<InvEquipment>();
		Assert.Equal(1, equipment.GetItem(InvBaseItem.Slot.Weapon).id);
		// Under the seed 7 set by the base class, the level lands within 5 to 10 inclusive.
		Assert.InRange(equipment.GetItem(InvBaseItem.Slot.Weapon).itemLevel, 5, 10);
		Assert.Equal(2, equipment.GetItem(InvBaseItem.Slot.Shield).id);
		Assert.Equal(1, Count("Can't resolve the item ID of 99"));
	}

	[Fact]
	public void DraggingTheBackgroundMovesTheCamera()
	{
		// A drag of 100 along x leaves the camera at (-5, 3, -20).
		Run("drag 320 900 420 900");
		Assert.Equal(new Vector3(-5, 3, -20), Camera.main.transform.position);
	}

	[Fact]
	public void TimedObjectsHideAndShowOnTime()
	{
		Run("wait 1");
		Assert.True(Find("Splash").activeSelf);
		Assert.False(Find("BannerAd").activeSelf || Find("WebButton").activeSelf);
		// By 3.5 seconds the splash has hidden and the banner shown; the web button is checked
		// only at 1 second.
		Run("wait 2.5");
		Assert.False(Find("Splash").activeSelf);
		Assert.True(Find("BannerAd").activeSelf);
	}

	[Fact]
	public void MeshBlurAveragesTheNeighboursInsideTheGridWithTheAbsoluteOption()
	{
		var blur = new MeshBlur(3, 3);
		for (int i = 0; i < 9; i++) blur.myFilter[i % 3, i / 3] = 1;
		var grid = Enumerable.Range(0, 9).Select(i => new Vector3(0, 0, i)).ToArray();
		// The corner cell averages only the cells inside the grid: z 0, 1, 3 and 4 sum to 8, and 8
		// / 4 = 2.
		blur.applyFilter(grid, 3, 3);
		Assert.Equal(2, grid[0].z);
		var negative = Enumerable.Range(0, 9).Select(i => new Vector3(0, 0, -i)).ToArray();
		blur.absolute = true;
		blur.applyFilter(negative, 3, 3);
		// With absolute set, the same neighbours at -0, -1, -3 and -4 again give 2.
		Assert.Equal(2, negative[0].z);
	}
}

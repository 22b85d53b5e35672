/*
 * Tests the store opened from the workshop. OpenStore drives in, lets two 1 s frames pass and
 * clicks OpenStore before any further commands, returning what they printed. Back reads the store
 * back button's function, and it follows every panel. The tests cover credit purchases of packs
 * and single cars, saved through a prefs file across boots, and browsing a pack by icons or on
 * spinners with camera moves. They also cover the starter-pack countdown colours, one-time info
 * panels and the video reward.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : WorldTest
{
	private static string OpenStore(params string[] then)
	{
		Run("enter DoorInside Car");
		Frames(2, 1f);
		return Run(new[] { "click OpenStore" }.Concat(then).ToArray());
	}

	private static string Back
	{
		get { return Manager.Instance.guiStoreLogic.backButton.function.ToString(); }
	}

	[Fact]
	public void OpensOverTheWorkshopAndLeaves()
	{
		Credits = 120;
		string output = OpenStore("show");

		// The store hides the workshop's UI Root while it is open.
		Assert.False(Active("UI Root"));
		Assert.Contains("pnStore/lbCreditsStore: 120", output);
		Assert.Contains("MiniPack/btClaim/Label: 看视频领取", output);
		Assert.DoesNotContain("Small Pack/btClaim/Label:", output);
		Assert.DoesNotContain("HourReward/btClaim/Label:", output);
		Assert.DoesNotContain("Watch a video/btClaim/Label:", output);
		Assert.False(Active("pnStarterPack"));

		// Disabling and re-enabling the store logic keeps the workshop UI hidden.
		Run("set Store GUIStoreLogic.enabled False", "set Store GUIStoreLogic.enabled True");
		Assert.False(Active("UI Root"));
		Assert.False(Active("Watch a video"));

		// The first Escape leaves the store, so the second reaches the workshop's back-to-driving
		// confirmation.
		output = Run("key Escape", "show", "key Escape");
		Assert.Contains("UI Root/pnWorkshop/lbCredits: 120", output);
		Assert.Null(Manager.Instance.guiStoreLogic);
		Assert.Contains("workshopbtn--BackToDrivingConfirmation", output);
	}

	[Fact]
	public void BackFollowsTheOpenPanel()
	{
		// Each Escape closes the innermost panel, and Back always names the next step out.
		OpenStore("click ShowDailyRewardsPanel");
		Assert.Equal("HideDailyRewardsPanel", Back);
		Run("key Escape", "click ShowThisPack", "click BuyThisPack");
		Assert.False(Active("pnDailyRewards"));
		Assert.Equal("HideOffersPanel", Back);
		Run("key Escape", "click ShowStore");
		Assert.False(Active("PnPurchaseInfo"));
		Assert.Equal("BackToPackStore", Back);
		Run("key Escape");
		Assert.True(Active("pnPackStore"));
		Assert.Equal("ExitStore", Back);
	}

	[Fact]
	public void BuysAPackWithCredits()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "store-test-prefs.txt");
		File.Delete(prefs);
		World.Boot(prefs);
		Credits = 2000;
		string output = OpenStore("click ShowThisPack", "click BuyThisPack", "show");
		// 2000 credits falls 3500 short, so the pack costs 5500 and nothing is charged.
		Assert.Contains("lbPurchaseInfo: You need 3500 more credits.", output);
		Assert.Equal(2000, Credits);

		Credits = 6000;
		Run("key Escape", "click BuyThisPack", "quit");
		// 6000 - 5500 leaves 500. Quitting saves the purchase to the prefs file for the reboot
		// below.
		Assert.Equal(500, Credits);
		Assert.False(Active("BuyThisPack"));

		World.Boot(prefs);
		OpenStore("click ShowThisPack");
		Assert.True(Active("PackBought"));
		Assert.Equal(1, Manager.Instance.stats.carPacksBought);
		Assert.All(new[] { 1, 2, 3 }, id => Assert.True(SettingsManager.IsCarBought("keyCar" + id)));
	}

	[Fact]
	public void BuysTheCarOnTheSpinnerWithCredits()
	{
		Credits = 3000;
		string output = OpenStore("click ShowThisInfoPack", "click BuyThisCar", "show");
		Assert.Contains("lbPackName: Sport Pack", output);
		// 3000 falls 500 short, so the car costs 3500 and 4000 leaves 500.
		Assert.Contains("You need 500 more credits.", output);

		Credits = 4000;
		Run("key Escape", "click BuyThisCar");
		Assert.Equal(500, Credits);
		Assert.True(SettingsManager.IsCarBought("keyCar4"));
		Assert.False(Active("BuyThisCar"));
	}

	[Fact]
	public void BrowsesAPackByIcons()
	{
		OpenStore("click ShowThisPack");
		// This pack shows two icons, and clicking the first selects car 2 with one car on
		// Spinner0.
		Assert.True(Active("Icon2"));
		Assert.False(Active("Icon3"));
		Run("click Icon1/Sprite");
		Assert.Equal(2, Manager.Instance.guiStoreLogic.currentCar.GetComponent<InfoCar>().id);
		Assert.Equal(1, Find<Transform>("Spinner0").childCount);
	}

	[Fact]
	public void BrowsesAPackOnSpinners()
	{
		OpenStore("set Manager Manager.selectedGame SanFrancisco", "click ShowThisPack");
		GUIStoreLogic store = Manager.Instance.guiStoreLogic;
		// With SanFrancisco selected, the pack is shown on spinners in the order 1, 3, 2, viewed
		// from above at (10, 8, -20).
		Assert.Equal(new[] { 1, 3, 2 }, store.currentCars.Select(c => c.GetComponent<InfoCar>().id));
		Frames(1, 1f);
		Assert.Equal(new Vector3(10, 8, -20), Find<Transform>("CarsCamera").position);

		Run("click UpArrow");
		Frames(1, 1f);
		// UpArrow moves the camera down to (10, 2, -6) to face one car.
		Assert.Equal(new Vector3(10, 2, -6), Find<Transform>("CarsCamera").position);
		Assert.True(Active("SoloPack"));
		Assert.False(Active("BuyThisCar"));

		Run("click RightArrow");
		Frames(1, 1f);
		Assert.Equal(2, store.currentCar.GetComponent<InfoCar>().id);
		// Car 2 is the last one, so RightArrow hides and the car can be bought alone.
		Assert.False(Active("RightArrow"));
		Assert.True(Active("BuyThisCar"));
		Assert.False(Active("SoloPack"));

		Credits = 3500;
		Run("click BuyThisCar", "click DownArrow");
		Frames(1, 1f);
		Run("click UpArrow");
		Frames(1, 1f);
		Assert.False(Active("BuyThisCar"));
		// 3500 is exactly the car's price, which leaves 0. After moving away and back, the owned
		// car no longer offers a purchase.
		Assert.Equal(0, Credits);

		Run("click LeftArrow");
		Frames(1, 1f);
		Run("click LeftArrow");
		Frames(1, 1f);
		Assert.Equal(1, store.currentCar.GetComponent<InfoCar>().id);
		// Two LeftArrow steps reach car 1, the first, so LeftArrow hides.
		Assert.False(Active("LeftArrow"));

		Run("click DownArrow");
		Frames(1, 1f);
		Assert.True(Active("UpArrow"));
		Assert.Equal(new Vector3(10, 8, -20), Find<Transform>("CarsCamera").position);

		Run("key Escape", "click OpenStore", "click ShowThisPack");
		// On reopening, the pack starts on car 3.
		Assert.Equal(3, Manager.Instance.guiStoreLogic.currentCar.GetComponent<InfoCar>().id);

		Run("click ShowStore", "click ShowThisInfoPack");
		Frames(1, 1f);
		Run("click UpArrow");
		Frames(1, 1f);
		Run("click RightArrow");
		Assert.Equal(new[] { 4, 25, 5 }, Manager.Instance.guiStoreLogic.currentCars.Select(c => c.GetComponent<InfoCar>().id));
		Assert.Equal(5, Manager.Instance.guiStoreLogic.currentCar.GetComponent<InfoCar>().id);
	}

	[Fact]
	public void PackOfCarsAllSoldAloneKeepsItsOrder()
	{
		// With car 3 also for sale alone, every car is sold alone and the pack keeps its order 1,
		// 2, 3 rather than 1, 3, 2.
		Manager.Instance.carsInfoPrefabs.First(c => c.id == 3).purchasable = true;
		OpenStore("set Manager Manager.selectedGame SanFrancisco", "click ShowThisPack");
		Assert.Equal(new[] { 1, 2, 3 }, Manager.Instance.guiStoreLogic.currentCars.Select(c => c.GetComponent<InfoCar>().id));
	}

	[Fact]
	public void StarterPackOfferCountsDownFromTheMenu()
	{
		Run("send GUIGameLogic BackToMenu");
		Frames(1);
		string output = Run("send GUIMenuLogic OpenStore", "show");
		// Opened from the menu, the starter-pack popup counts down from 23 or 24 hours, shown in
		// the first colour.
		Assert.Matches(@"lbCounterofferPopup: 2[34]:[0-9]{2}:[0-9]{2}", output);
		Assert.Equal("CloseStarterPack", Back);
		Assert.Equal(Manager.Instance.cronoColors[0], Find<UILabel>("lbCounterofferStore").color);

		float[] steps = { 40000, 3000 };
		// Setting startingTime to 40000 and then to 3000 moves the counter to the second and third
		// colours.
		for (int i = 0; i < 2; i++)
		{
			Run("key Escape", "key Escape", "set Manager Manager.startingTime " + steps[i], "send GUIMenuLogic OpenStore");
			Assert.Equal(Manager.Instance.cronoColors[i + 1], Find<UILabel>("lbCounterofferPopup").color);
		}

		// A startingTime of 0 ends the offer. The grid hides at once, and the next opening shows
		// no starter pack.
		Run("key Escape", "key Escape", "set Manager Manager.startingTime 0", "send GUIMenuLogic OpenStore");
		Assert.True(SettingsManager.GetStarterPackBoughtOrEnded());
		Assert.False(Active("StarterPackGrid"));
		Run("key Escape", "key Escape", "send GUIMenuLogic OpenStore");
		Assert.False(Active("pnStarterPack"));
		Assert.Equal("ExitStore", Back);
	}

	[Fact]
	public void InfoPanelsShowOnce()
	{
		// The purchase completed before opening is what the pending info panel then reports,
		// showing 500.
		Unibiller.CompleteNextPurchaseForTest();
		Manager.Instance.unibill.InitiatePurchase(MultigameResources.MINI_PACK_ID_GAME_0);
		Manager.Instance.storeInitData.InfoStore = true;
		Manager.Instance.storeInitData.titleInfo = "Title";
		string output = OpenStore("show");
		Assert.Contains("lbQuantity: 500", output);
		Assert.Contains("pnInfo/lbInfoTitle: Title", output);
		Assert.False(Active("pnStore"));

		Run("click OkInfoReward", "click ShowStore", "send Store ShowInternetFailedPanel True");
		Assert.False(Active("pnInfo"));
		Assert.True(Active("pnNoInternet"));
		Run("click HideInternetFailPanel", "key Escape", "click OpenStore");
		Assert.False(Active("pnNoInternet"));
		Assert.False(Active("pnInfo"));
		// Each info panel shows only once, so a reopened store shows none of them.
		Assert.False(Active("pnInfoReward"));
	}

	[Fact]
	public void VideoGivesSeventyFiveCredits()
	{
		OpenStore();
		// Sending OnClick directly plays the video and pays 75 credits.
		Host.Send(Commands.Find("VideoRewardForCredits", false), "OnClick");
		Assert.Equal(75, Credits);
		Assert.Equal("75", Text("lbQuantity"));
		Assert.Equal("75", Text("lbCreditsStore"));
		Assert.Equal("HideInfoPanel", Back);
		Assert.False(Active("VideoRewardForCredits"));
		// The button is hidden until a frame has passed.
		Frames(1);
		Assert.True(Active("VideoRewardForCredits"));

		Run("set Manager RewardedVideoAdsSetting.available False");
		Assert.True(Active("lbVideoNotAvailable"));
		// Host.rethrowExceptions is set by WorldTest, so the click's ArgumentException reaches the
		// test and no credits are added.
		Assert.Throws<System.ArgumentException>(() => Run("click VideoRewardForCredits"));
		Assert.Equal(75, Credits);
	}
}

/*
 * Drives the store through the inherited script helpers (Run, Frames, Active, Text, Credits) and
 * checks the printed log, active panels, label texts and the credit balance. Here a purchase is
 * logged as failed (unpaid) unless Unibiller.CompleteNextPurchaseForTest is called just before it,
 * which makes the next one complete and credit the pack.
 */
using UnityEngine;
using Xunit;

public class BillingTests : StoreTest
{
	private const string MINI_PACK = "click Camera/pnStore/Scroll View/Grid/MiniPack/btClaim";
	private const string MINI_LABEL = "Camera/pnStore/Scroll View/Grid/MiniPack/btClaim/Label";

	[Fact]
	public void MiniPackIsAnsweredUnpaidAndLockedFor45Seconds()
	{
		string output = Run("enter DoorInside Car", "wait 0.2", "click OpenStore", MINI_PACK);
		Assert.Contains("Ads: showing interstitial at mediacoin", output);
		Assert.Contains("Unibill: purchase requested com.aim.racing.minipack, failed (unpaid)", output);
		GameObject loading = Manager.Instance.currentLoadingPurchasePanel;
		// "is not null" tests the raw reference, while !loading uses Object's implicit bool, so
		// together they assert that the loading panel was created and has since been destroyed.
		Assert.True(loading is not null && !loading);
		Assert.True(Active("pnInfoPurchaseFailed"));
		Assert.Equal(0, Credits);
		Assert.Equal("稍后领取", Text(MINI_LABEL));

		Run("key Escape");
		Assert.False(Active("pnInfoPurchaseFailed"));
		// A second click while the button is locked makes no new purchase request.
		Assert.DoesNotContain("purchase requested", Run(MINI_PACK));

		// After 44 one-second frames the label is still the locked text, and after 2 more it has
		// changed, so the lock ends between those two points.
		Frames(44, 1f);
		Assert.Equal("稍后领取", Text(MINI_LABEL));
		Frames(2, 1f);
		Assert.Equal("看视频领取", Text(MINI_LABEL));
		Assert.Contains("purchase requested com.aim.racing.minipack", Run(MINI_PACK));
	}

	[Fact]
	public void StarterPackReportsWhereItWasTapped()
	{
		string output = Run("send \"UI Root\" BackToMenu", "send \"UI Root\" OpenStore", "click BuyStarterPack", "click HideInfoPurchaseFailed", "click CloseStarterPack",
			"set Manager starterPackDoorActive True", "click StarterPack", "set Manager starterPackDoorActive False", "click StarterPack");
		foreach (string placement in new[] { "store_popup", "door_animation", "store_scroll" })
		{
			// Each Substring cuts the log at that placement's click, so the following failure must
			// appear after it, which also fixes the order of the three; a missing click makes
			// IndexOf return -1, and Substring then throws.
			output = output.Substring(output.IndexOf("IAP_clicked {item=starter_pack, placement=" + placement + "}"));
			Assert.Contains("purchase requested com.aim.racing.starterpack, failed (unpaid)", output);
		}
		Assert.False(SettingsManager.GetStarterPackBoughtOrEnded());
	}

	[Fact]
	public void CompletedCreditsShowNowOrAtTheNextOpening()
	{
		Run("enter DoorInside Car", "wait 0.2");
		Unibiller.CompleteNextPurchaseForTest();
		Manager.Instance.unibill.InitiatePurchase(MultigameResources.SMALL_PACK_ID_GAME_0);
		Assert.Equal(2000, Credits);
		Run("click OpenStore");
		Assert.Equal("2000", Text("lbQuantity"));

		Unibiller.CompleteNextPurchaseForTest();
		Run("click OkInfoReward", MINI_PACK);
		Assert.Equal(2500, Credits);
		// The label shows only the latest award, 500, while Credits has summed both purchases to
		// 2500.
		Assert.Equal("500", Text("lbQuantity"));
		Assert.False(Active("pnInfoPurchaseFailed"));
	}

	[Fact]
	public void CompletedStarterPackHidesTheOffer()
	{
		Run("enter DoorInside Car", "wait 0.2", "click OpenStore");
		Unibiller.CompleteNextPurchaseForTest();
		Run("click StarterPack");
		Assert.True(SettingsManager.GetStarterPackBoughtOrEnded());
		Assert.False(Active("StarterPackGrid"));
		Assert.True(Active("pnStarterPackBought"));
		Assert.Equal(0, Credits);
	}
}

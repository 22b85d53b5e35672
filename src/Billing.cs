/*
 * Connects the billing plugin to the game. Awake registers one item per InAppProduct value with
 * the plugin, and OnEnable and OnDisable attach and detach the handlers for completed and failed
 * purchases. Each purchase result first removes the manager's loading panel. A completed purchase
 * credits the wallet with the pack's amount, records the starter pack, and then passes the
 * purchase event to whichever screen last registered as the GUILogic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unibill;

/// <summary>
/// Joins the billing service's answers to the game: the loading panel goes, bought credits and the
/// starter pack are given, and the screen is told.
/// </summary>
public class BillingManager : MonoBehaviour
{
	public enum InAppProduct
	{
		RemoveAds,
		RemoveAdsOffer,
		StarterPack,
		MiniPack,
		SmallPack,
		MediumPack,
		BigPack,
		MegaPack,
		ExclusivePack
	}

	private static readonly Dictionary<string, int> creditsAmount = new Dictionary<string, int>
	{
		{ MultigameResources.MINI_PACK_ID_GAME_0, 500 },
		{ MultigameResources.SMALL_PACK_ID_GAME_0, 2000 },
		{ MultigameResources.MEDIUM_PACK_ID_GAME_0, 5000 },
		{ MultigameResources.BIG_PACK_ID_GAME_0, 12000 },
		{ MultigameResources.MEGA_PACK_ID_GAME_0, 25000 },
		{ MultigameResources.EXCLUSIVE_PACK_ID_GAME_0, 60000 },
	};

	public event Action StarterPackBoughtEvent;

	void Awake()
	{
		// The product id alone decides the purchase type: ids listed in creditsAmount become
		// Consumable, and the rest (RemoveAds, RemoveAdsOffer, StarterPack) become NonConsumable.
		List<PurchasableItem> items = new List<PurchasableItem>();
		foreach (InAppProduct product in Enum.GetValues(typeof(InAppProduct)))
		{
			string id = GetProductId(product);
			items.Add(new PurchasableItem(id, creditsAmount.ContainsKey(id) ? PurchaseType.Consumable : PurchaseType.NonConsumable));
		}
		Unibiller.Initialise(items.ToArray());
	}

	void OnEnable()
	{
		Unibiller.onPurchaseCompleteEvent += OnPurchased;
		Unibiller.onPurchaseFailed += OnPurchaseFailed;
	}

	void OnDisable()
	{
		Unibiller.onPurchaseCompleteEvent -= OnPurchased;
		Unibiller.onPurchaseFailed -= OnPurchaseFailed;
	}

	/// <summary>
	/// The default branch covers ExclusivePack and any value outside the named cases.
	/// </summary>
	public string GetProductId(InAppProduct product)
	{
		switch (product)
		{
			case InAppProduct.RemoveAds: return MultigameResources.REMOVE_ADS_PURCHASE_ID_GAME_0;
			case InAppProduct.RemoveAdsOffer: return MultigameResources.REMOVE_ADS_OFFER_PURCHASE_ID_GAME_0;
			case InAppProduct.StarterPack: return MultigameResources.STARTER_PACK_OFFER_ID_GAME_0;
			case InAppProduct.MiniPack: return MultigameResources.MINI_PACK_ID_GAME_0;
			case InAppProduct.SmallPack: return MultigameResources.SMALL_PACK_ID_GAME_0;
			case InAppProduct.MediumPack: return MultigameResources.MEDIUM_PACK_ID_GAME_0;
			case InAppProduct.BigPack: return MultigameResources.BIG_PACK_ID_GAME_0;
			case InAppProduct.MegaPack: return MultigameResources.MEGA_PACK_ID_GAME_0;
			default: return MultigameResources.EXCLUSIVE_PACK_ID_GAME_0;
		}
	}

	/// <summary>
	/// An unknown id leaves amount at its default of 0, so it credits nothing. The MiniPack id
	/// gives 500.
	/// </summary>
	public int GetCreditsAmount(string productId)
	{
		int amount;
		creditsAmount.TryGetValue(productId, out amount);
		return amount;
	}

	public void InitiatePurchase(string productId)
	{
		Unibiller.initiatePurchase(productId);
	}

	private void OnPurchased(PurchaseEvent purchase)
	{
		Manager manager = MySingleton<Manager>.Instance;
		NGUITools.Destroy(manager.currentLoadingPurchasePanel);

		string id = purchase.PurchasedItem.LocalId;
		// Only consumables carry credits. When no store screen is registered, the amount is also
		// saved in storeFlagCredits, which ConsumeStoreFlag hands out once and then resets to 0.
		if (purchase.PurchasedItem.PurchaseType == PurchaseType.Consumable)
		{
			Unibiller.CreditBalance("credits", GetCreditsAmount(id));
			if (manager.guiStoreLogic == null)
			{
				manager.storeFlagCredits += GetCreditsAmount(id);
			}
		}
		// This is checked separately from the consumable branch because the starter pack is
		// registered as NonConsumable.
		if (id == MultigameResources.STARTER_PACK_OFFER_ID_GAME_0)
		{
			SettingsManager.SetStarterPackBoughtOrEnded(true);
			manager.starterPackBought = true;
			if (StarterPackBoughtEvent != null)
			{
				StarterPackBoughtEvent();
			}
		}
		// The implicit Unity bool check also skips a screen that has been destroyed but not yet
		// unregistered.
		if (manager.guiLogic)
		{
			manager.guiLogic.PurchaseCompleted(purchase);
		}
	}

	/// <summary>
	/// A failure only closes the loading panel and informs the screen; no balance or flag changes.
	/// </summary>
	private void OnPurchaseFailed(PurchasableItem item)
	{
		Manager manager = MySingleton<Manager>.Instance;
		NGUITools.Destroy(manager.currentLoadingPurchasePanel);
		if (manager.guiLogic)
		{
			manager.guiLogic.PurchaseFailed(item);
		}
	}
}

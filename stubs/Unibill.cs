// Stand-in for Unibill (the billing service): the catalogue, the wallet and purchase requests.
// No store is reached, so a purchase always answers unpaid (failed); only a test's own
// CompleteNextPurchaseForTest call makes the next one complete.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Unibill
{
	public enum PurchaseType { Consumable, NonConsumable, Subscription }

	public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }

	/// A product of the catalogue.
	public class PurchasableItem
	{
		public string LocalId;
		public PurchaseType PurchaseType;

		public PurchasableItem(string id, PurchaseType type)
		{
			LocalId = id;
			PurchaseType = type;
		}
	}

	/// A completed purchase.
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem;

		public PurchaseEvent(PurchasableItem item)
		{
			PurchasedItem = item;
		}
	}
}

/// The billing entry point: wallet kept in PlayerPrefs ("unibill.currency.NAME"), catalogue and purchases.
public static class Unibiller
{
	public static event Action<Unibill.PurchasableItem> onPurchaseFailed;
	public static event Action<Unibill.PurchaseEvent> onPurchaseCompleteEvent;
	static readonly Dictionary<string, Unibill.PurchasableItem> catalogue = new Dictionary<string, Unibill.PurchasableItem>();
	static bool completeNext;

	public static decimal GetCurrencyBalance(string currency)
	{
		return decimal.Parse(PlayerPrefs.GetString("unibill.currency." + currency, "0"), CultureInfo.InvariantCulture);
	}

	public static void CreditBalance(string currency, decimal amount)
	{
		PlayerPrefs.SetString("unibill.currency." + currency, (GetCurrencyBalance(currency) + amount).ToString(CultureInfo.InvariantCulture));
	}

	/// Takes amount off; false and no change when the balance is short.
	public static bool DebitBalance(string currency, decimal amount)
	{
		decimal balance = GetCurrencyBalance(currency);
		if (balance < amount)
			return false;
		PlayerPrefs.SetString("unibill.currency." + currency, (balance - amount).ToString(CultureInfo.InvariantCulture));
		return true;
	}

	public static void Initialise(Unibill.PurchasableItem[] items)
	{
		catalogue.Clear();
		foreach (Unibill.PurchasableItem item in items)
			catalogue[item.LocalId] = item;
	}

	public static Unibill.PurchasableItem GetPurchasableItemById(string id)
	{
		Unibill.PurchasableItem item;
		catalogue.TryGetValue(id, out item);
		return item;
	}

	/// Answers at once: failed (unpaid), or completed when a test armed it.
	public static void initiatePurchase(string productId)
	{
		Unibill.PurchasableItem item = GetPurchasableItemById(productId);
		bool complete = completeNext;
		completeNext = false;
		Console.WriteLine("Unibill: purchase requested " + productId + (complete ? ", completed (test)" : ", failed (unpaid)"));
		if (complete)
			onPurchaseCompleteEvent?.Invoke(new Unibill.PurchaseEvent(item));
		else
			onPurchaseFailed?.Invoke(item);
	}

	/// For tests only: the next purchase request completes.
	public static void CompleteNextPurchaseForTest()
	{
		completeNext = true;
	}
}

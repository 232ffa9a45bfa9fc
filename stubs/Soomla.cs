// Stand-in for the Soomla store and its billing market (plain, not Soomla): the market answers unpaid,
// so a purchase is cancelled, unless a test's own call sets Market.bPays.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Soomla.Store
{
	public class MarketItem
	{
		public enum Consumable
		{
			NONCONSUMABLE,
			CONSUMABLE
		}

		public readonly string productId;
		public readonly Consumable consumable;

		public MarketItem(string productId, Consumable consumable)
		{
			this.productId = productId;
			this.consumable = consumable;
		}
	}

	public class PurchasableVirtualItem
	{
		public readonly string name, description, itemId;
		public readonly MarketItem marketItem;

		public PurchasableVirtualItem(string name, string description, string itemId, MarketItem marketItem)
		{
			this.name = name;
			this.description = description;
			this.itemId = itemId;
			this.marketItem = marketItem;
		}
	}

	public class VirtualGood : PurchasableVirtualItem
	{
		public VirtualGood(string name, string description, string itemId, MarketItem marketItem) : base(name, description, itemId, marketItem)
		{
		}
	}

	public class VirtualCurrency
	{
	}

	public class EquippableVG
	{
	}

	public class UpgradeVG
	{
	}

	public interface IStoreAssets
	{
		VirtualGood[] GetGoods();
	}

	public static class StoreEvents
	{
		public static event Action OnSoomlaStoreInitialized;
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static event Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
		public static event Action<PurchasableVirtualItem> OnMarketRefund;
		public static event Action OnMarketItemsRefreshStarted;
		public static event Action<List<MarketItem>> OnMarketItemsRefreshFinished;
		public static event Action OnRestoreTransactionsStarted;
		public static event Action<bool> OnRestoreTransactionsFinished;
		public static event Action<PurchasableVirtualItem> OnItemPurchaseStarted;
		public static event Action<PurchasableVirtualItem, string> OnItemPurchased;
		public static event Action<EquippableVG> OnGoodEquipped;
		public static event Action<EquippableVG> OnGoodUnEquipped;
		public static event Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
		public static event Action OnBillingSupported;
		public static event Action OnBillingNotSupported;
		public static event Action<string> OnUnexpectedErrorInStore;
		public static event Action OnIabServiceStarted;
		public static event Action OnIabServiceStopped;

		internal static void Initialized() => OnSoomlaStoreInitialized?.Invoke();
		internal static void IabServiceStarted() => OnIabServiceStarted?.Invoke();
		internal static void MarketPurchaseStarted(PurchasableVirtualItem item) => OnMarketPurchaseStarted?.Invoke(item);
		/// <summary>
		/// Passes an empty payload and an empty extra-info dictionary, where the real store
		/// supplies purchase details.
		/// </summary>
		internal static void MarketPurchase(PurchasableVirtualItem item) => OnMarketPurchase?.Invoke(item, "", new Dictionary<string, string>());
		internal static void MarketPurchaseCancelled(PurchasableVirtualItem item) => OnMarketPurchaseCancelled?.Invoke(item);
		internal static void MarketRefund(PurchasableVirtualItem item) => OnMarketRefund?.Invoke(item);
		internal static void RestoreTransactionsStarted() => OnRestoreTransactionsStarted?.Invoke();
		internal static void RestoreTransactionsFinished(bool success) => OnRestoreTransactionsFinished?.Invoke(success);

		internal static void Reset()
		{
			foreach (FieldInfo handler in typeof(StoreEvents).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) handler.SetValue(null, null);
		}
	}

	/// <summary>
	/// The billing market. Only a test's own call may set bPays or refund.
	/// </summary>
	public static class Market
	{
		public static bool bPays;
		internal static readonly HashSet<string> sold = new HashSet<string>();

		public static void Refund(string itemId)
		{
			if (!sold.Remove(itemId)) return;
			StoreEvents.MarketRefund(SoomlaStore.goods[itemId]);
		}
	}

	public static class SoomlaStore
	{
		internal static readonly Dictionary<string, VirtualGood> goods = new Dictionary<string, VirtualGood>();

		public static void Initialize(IStoreAssets storeAssets)
		{
			foreach (VirtualGood good in storeAssets.GetGoods()) goods[good.itemId] = good;
			StoreEvents.Initialized();
		}

		/// <summary>
		/// Raises the started event at once, with no billing service behind it.
		/// </summary>
		public static void StartIabServiceInBg()
		{
			StoreEvents.IabServiceStarted();
		}

		/// <summary>
		/// Always reports success and restores only what Market.sold holds, raising each
		/// non-consumable to a balance of at least one, rather than asking a real market.
		/// </summary>
		public static void RestoreTransactions()
		{
			StoreEvents.RestoreTransactionsStarted();
			foreach (string itemId in Market.sold)
				if (goods[itemId].marketItem.consumable == MarketItem.Consumable.NONCONSUMABLE) StoreInventory.balances[itemId] = Math.Max(1, StoreInventory.GetItemBalance(itemId));
			StoreEvents.RestoreTransactionsFinished(true);
		}

		internal static void Reset()
		{
			goods.Clear();
			Market.sold.Clear();
			Market.bPays = false;
			StoreInventory.balances.Clear();
			StoreEvents.Reset();
		}
	}

	public static class StoreInventory
	{
		internal static readonly Dictionary<string, int> balances = new Dictionary<string, int>();

		/// <summary>
		/// Completes or cancels at once, depending only on Market.bPays, with no real market round
		/// trip.
		/// </summary>
		public static void BuyItem(string itemId)
		{
			VirtualGood good = SoomlaStore.goods[itemId];
			StoreEvents.MarketPurchaseStarted(good);
			if (!Market.bPays)
			{
				StoreEvents.MarketPurchaseCancelled(good);
				return;
			}
			Market.sold.Add(itemId);
			balances[itemId] = GetItemBalance(itemId) + 1;
			StoreEvents.MarketPurchase(good);
		}

		public static void TakeItem(string itemId, int amount)
		{
			balances[itemId] = Math.Max(0, GetItemBalance(itemId) - amount);
		}

		public static int GetItemBalance(string itemId)
		{
			return balances.TryGetValue(itemId, out int balance) ? balance : 0;
		}
	}
}

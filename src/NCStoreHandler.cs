using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using Soomla.Store;

// Attach this script to the object you want to perform the
// IAP SFX on. Put this in its own script since it has more to do
// with IAP and not the main game logic (i.e. MainCharHandler).
// This way, do not have to make a new class that inherit MainCharHandler.

public class NCStoreHandler : MonoBehaviour
{
	/// <summary>
	/// saveData() is called on this handler after every change to bAdsRemoved, which is how a
	/// purchase, cancel, refund or restore gets persisted.
	/// </summary>
	public MainCharHandler mainCharHandler;
	public RestoreHandler restoreButton;
	public NCStoreIconHandler icon;
	public AudioClip sfxAppear;
	public AudioClip sfxPressed;
	
	[HideInInspector]
	public bool bStoreInitialized;
	[HideInInspector]
	public bool bActive;
	
	private Animator anim;
	private SpriteRenderer iconSprite;
	
	private AudioSource audioSource;
	
	private bool bDebug = true;
	
	/// <summary>
	/// Makes showNextButton run its body only once per showing. buttonDisappearCompleted clears it.
	/// </summary>
	private bool bNextButtonAppear;

	/// <summary>
	/// Static, so every instance and other classes share one flag. Each change below is followed by
	/// mainCharHandler.saveData().
	/// </summary>
	[HideInInspector]
	public static bool bAdsRemoved = false;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
		
		// get child's component
		iconSprite = icon.GetComponent<SpriteRenderer>();
		// The icon stays hidden until showNextButton enables it.
		iconSprite.enabled = false;
		
		audioSource = GetComponent<AudioSource>();
		audioSource.loop = false;
		
		// Register Events
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		// Handlers are attached before SoomlaStore.Initialize so the initialized event cannot fire
		// before anything is listening.
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
		StoreEvents.OnMarketRefund += onMarketRefund;
		StoreEvents.OnMarketItemsRefreshStarted += onMarketItemsRefreshStarted;
		StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnItemPurchaseStarted += onItemPurchaseStarted;
		StoreEvents.OnItemPurchased += onItemPurchased;
		StoreEvents.OnGoodEquipped += onGoodEquipped;
		StoreEvents.OnGoodUnEquipped += onGoodUnequipped;
		StoreEvents.OnGoodUpgrade += onGoodUpgrade;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
		StoreEvents.OnIabServiceStarted += onIabServiceStarted;
		StoreEvents.OnIabServiceStopped += onIabServiceStopped;
		
		// Initialize SOOMLA's store
		SoomlaStore.Initialize(new NCStoreAssets());
	}
	
	public void playButtonAppear()
	{
		// Skipped while already visible, so a repeat call neither restarts the animation nor
		// replays the sound.
		if (bActive == false)
		{
			anim.Play("NCButtonAppear");
			audioSource.clip = sfxAppear;
			audioSource.Play();
		}
	}
	
	public void playButtonDisappear()
	{
		bActive = false;
		anim.Play("NCButtonDisappear");
		iconSprite.enabled = false;
	}
	
	/// <summary>
	/// Not called in this class; it is reached by name (e.g. an animation event), so keep the name.
	/// </summary>
	private void buttonAppearCompleted()
	{
		bActive = true;
		anim.Play("NCButtonVisible");
	}
	
	public void buttonDisappearCompleted()
	{
		bActive = false;
		bNextButtonAppear = false;
		anim.Play("NCButtonInvisible");
		iconSprite.enabled = false;
	}
	
	/// <summary>
	/// Reached by name. Only the first call after each disappear shows the restore button and icon.
	/// </summary>
	private void showNextButton()
	{
		if (bNextButtonAppear == false)
		{
			bNextButtonAppear = true;
			
			// Show This Button
			restoreButton.playButtonAppear();
			iconSprite.enabled = true;
		}
	}
	
	/// <summary>
	/// The "removeads" id must match the one checked and taken in the cancel, refund and restore
	/// handlers.
	/// </summary>
	public void purchaseIAP()
	{
		// Also play the sprite anim for the icon "pressed"
		// if any
		anim.Play("NCButtonTap");
		icon.playIconDepressed();
		audioSource.clip = sfxPressed;
		audioSource.Play();
		
		// Adding a Non-Consumable.
		StoreInventory.BuyItem("removeads");
	}


	/// Called when the store has been initialized.
	public void onSoomlaStoreInitialized()
	{
		if (bDebug) MonoBehaviour.print("onSoomlaStoreInitialized");
		
		bStoreInitialized = true;
		
		// Started only after the store reports it is initialized.
		SoomlaStore.StartIabServiceInBg();
	}

	/// Called when the balance of a specific VirtualCurrency changes.
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
	{
		if (bDebug) MonoBehaviour.print("onCurrencyBalanceChanged: " + "balance: " + balance + " -- amountAdded: " + amountAdded);
	}

	/// Called when a VirtualGood balance changes.
	public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
	{
		if (bDebug) MonoBehaviour.print("onGoodBalanceChanged: " + "balance: " + balance + " -- amountAdded: " + amountAdded);
	}

	/// Called when a market purchase has been started.
	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
	{
		if (bDebug) MonoBehaviour.print("onMarketPurchaseStarted");
	}
	
	/// Called when a market purchase has been completed
	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		if (bDebug) MonoBehaviour.print("onMarketPurchase");
		
		// Saves only when the flag actually changes, so repeat purchase events write nothing.
		if (bAdsRemoved == false)
		{
			bAdsRemoved = true;
			mainCharHandler.saveData();
		}
	}
	
	/// Called when a market purchase has been Cancelled
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		if (bDebug) MonoBehaviour.print("onMarketPurchaseCancelled");
		
		// Saves only when the flag actually changes.
		if (bAdsRemoved == true)
		{
			bAdsRemoved = false;
			mainCharHandler.saveData();
		}
		
		// Runs even when the flag was already false, taking one unit from the local balance.
		StoreInventory.TakeItem("removeads", 1);
	}
	
	/// Called when a market purchase has been refunded
	public void onMarketRefund(PurchasableVirtualItem pvi)
	{
		if (bDebug) MonoBehaviour.print("onMarketRefund");
		
		// Unlike cancel, this clears and saves unconditionally.
		bAdsRemoved = false;
		mainCharHandler.saveData();
		StoreInventory.TakeItem("removeads", 1);
	}

	/// Called when the store checks for market items availability and status.
	public void onMarketItemsRefreshStarted()
	{
		if (bDebug) MonoBehaviour.print("onMarketItemsRefreshStarted");
	}
	
	/// Called when the store checks for market items availability and status.
	public void onMarketItemsRefreshFinished(List<MarketItem> items)
	{
		if (bDebug) MonoBehaviour.print("onMarketItemsRefreshFinished");
	}
	
	/// Called if restore transactions started.
	public void onRestoreTransactionsStarted()
	{
		if (bDebug) MonoBehaviour.print("onRestoreTransactionsStarted");
	}

	/// Called if RestoreTransactions() succeeds.
	public void onRestoreTransactionsFinished(bool success)
	{
		if (bDebug) MonoBehaviour.print("onRestoreTransactionsFinished: " + success);
		
		// Only ever sets the flag. A failed restore or a zero balance leaves the current value as
		// it is.
		if (success && StoreInventory.GetItemBalance("removeads") > 0)
		{
			bAdsRemoved = true;
			mainCharHandler.saveData();
		}
	}

	/// Called when an item purchase is Started.
	public void onItemPurchaseStarted(PurchasableVirtualItem pvi)
	{
		if (bDebug) MonoBehaviour.print("onItemPurchaseStarted");
	}
	
	/// Called when an item purchase has been completed
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
		if (bDebug) MonoBehaviour.print("onItemPurchased");
	}

	/// Called when a Virtual Good is equipped.
	public void onGoodEquipped(EquippableVG good)
	{
		if (bDebug) MonoBehaviour.print("onGoodEquipped");
	}
	
	/// Called when a Virtual Good is unequipped.
	public void onGoodUnequipped(EquippableVG good)
	{
		if (bDebug) MonoBehaviour.print("onGoodUnequipped");
	}

	/// Called when a VirtualGood is upgraded.
	public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade)
	{
		if (bDebug) MonoBehaviour.print("onGoodUpgrade");
	}

	/// Called when In-App Billing is supported
	public void onBillingSupported()
	{
		if (bDebug) MonoBehaviour.print("onBillingSupported");
	}
	
	/// Called when In-App Billing is NOT supported
	public void onBillingNotSupported()
	{
		if (bDebug) MonoBehaviour.print("onBillingNotSupported");
	}

	/// Called when there's an error on Store's part (and not on your game's code).
	public void onUnexpectedErrorInStore(string message)
	{
		if (bDebug) MonoBehaviour.print("onUnexpectedErrorInStore: " + message);
	}

	/// Called when the Android market billing service is connected and fully started and initialized (e.g. UI functionality availability)
	public void onIabServiceStarted()
	{
		if (bDebug) MonoBehaviour.print("onIabServiceStarted");
	}
	
	/// Called when the Android market billing service is disconnected and not yet started and initialized.
	public void onIabServiceStopped()
	{
		if (bDebug) MonoBehaviour.print("onIabServiceStopped");
	}
}

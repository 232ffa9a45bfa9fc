using Soomla.Store;

/// <summary>
/// The store's one good: "removeads", a non-consumable bought on the market.
/// </summary>
public class NCStoreAssets : IStoreAssets
{
	public VirtualGood[] GetGoods()
	{
		return new VirtualGood[] { new VirtualGood("Remove Ads", "Removes the ads", "removeads", new MarketItem("removeads", MarketItem.Consumable.NONCONSUMABLE)) };
	}
}

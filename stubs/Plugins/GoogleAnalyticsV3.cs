// Stand-in for Google Analytics V3 (GoogleAnalyticsV3 and its hit builders): nothing is sent; each Log call prints the hit it would send.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(AppViewHitBuilder builder)
	{
		Debug.Log("[GA] screen " + builder.screenName + builder.Dimensions());
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("[GA] event category=" + builder.category + " action=" + builder.action + " label=" + builder.label + " value=" + builder.value + builder.Dimensions());
	}

	public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode)
	{
		Debug.Log("[GA] transaction id=" + transID + " affiliation=" + affiliation + " revenue=" + revenue + " tax=" + tax + " shipping=" + shipping + " currency=" + currencyCode);
	}

	public void LogItem(ItemHitBuilder builder)
	{
		Debug.Log("[GA] item transaction=" + builder.transactionID + " name=" + builder.name + " sku=" + builder.sku + " category=" + builder.category + " price=" + builder.price + " quantity=" + builder.quantity + " currency=" + builder.currencyCode + builder.Dimensions());
	}
}

public abstract class HitBuilder<T> where T : HitBuilder<T>
{
	readonly SortedDictionary<int, string> customDimensions = new SortedDictionary<int, string>();

	public T SetCustomDimension(int dimensionNumber, string value)
	{
		customDimensions[dimensionNumber] = value;
		return (T)this;
	}

	internal string Dimensions()
	{
		var s = "";
		foreach (var d in customDimensions) s += " cd" + d.Key + "=" + d.Value;
		return s;
	}
}

public class AppViewHitBuilder : HitBuilder<AppViewHitBuilder>
{
	internal string screenName;

	public AppViewHitBuilder SetScreenName(string screenName) { this.screenName = screenName; return this; }
}

public class EventHitBuilder : HitBuilder<EventHitBuilder>
{
	internal string category, action, label;
	internal long value;

	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
	public EventHitBuilder SetEventValue(long eventValue) { value = eventValue; return this; }
}

public class ItemHitBuilder : HitBuilder<ItemHitBuilder>
{
	internal string transactionID, name, sku, category, currencyCode;
	internal double price;
	internal long quantity;

	public ItemHitBuilder SetTransactionID(string transactionID) { this.transactionID = transactionID; return this; }
	public ItemHitBuilder SetName(string name) { this.name = name; return this; }
	public ItemHitBuilder SetSKU(string sku) { this.sku = sku; return this; }
	public ItemHitBuilder SetCategory(string category) { this.category = category; return this; }
	public ItemHitBuilder SetPrice(double price) { this.price = price; return this; }
	public ItemHitBuilder SetQuantity(long quantity) { this.quantity = quantity; return this; }
	public ItemHitBuilder SetCurrencyCode(string currencyCode) { this.currencyCode = currencyCode; return this; }
}

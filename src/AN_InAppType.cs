/// <summary>
/// In-app product kinds; Consumable is the default value 0.
/// </summary>
public enum AN_InAppType {
	Consumable,
	NonConsumable,
	Subscription
}

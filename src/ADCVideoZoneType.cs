/// <summary>
/// ADC video zone type.
/// </summary>
public enum ADCVideoZoneType
{
	/// <summary>
	/// None is 0, so an unset field reads as None.
	/// </summary>
	None,
	Interstitial,
	V4VC
}

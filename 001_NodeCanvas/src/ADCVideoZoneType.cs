/// <summary>
/// Enumeration of possible video zone types.
/// </summary>
public enum ADCVideoZoneType
{
	/// <summary>
	/// Invalid ad zone type.
	/// </summary>
	None,

	/// <summary>
	/// Ad zone with fullscreen video.
	/// </summary>
	Interstitial,

	/// <summary>
	/// Ad zone with V4VC motivation features.
	/// </summary>
	V4VC
}

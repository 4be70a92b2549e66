namespace CyraTo.Common {

	/// <summary>
	/// The ad networks; the plugin gets them as their int value.
	/// </summary>
	public enum AdUnitNetwork {
		admob,
		facebook,
		unity,
		chartboost
	}

}

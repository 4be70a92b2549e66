namespace CyraTo.Common {

	/// <summary>
	/// The kind of ad unit an event comes from.
	/// </summary>
	public enum AdUnitType {
		banner,
		reward
	}

}

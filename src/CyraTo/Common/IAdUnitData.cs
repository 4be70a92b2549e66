namespace CyraTo.Common {

	/// <summary>
	/// A platform's ad unit ids and store links; AdUnitData implements it.
	/// </summary>
	public interface IAdUnitData {
	}

}

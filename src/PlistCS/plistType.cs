namespace PlistCS
{
	/// <summary>
	/// Expected type of the input
	/// </summary>
	public enum plistType
	{
		/// <summary>
		/// Auto is 0, so an unset plistType reads as Auto.
		/// </summary>
		Auto,
		Binary,
		Xml
	}
}

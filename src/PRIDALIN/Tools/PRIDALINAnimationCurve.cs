namespace PRIDALIN
{
	/// <summary>
	/// The easing Animation2D applies. Linear, the default, is the only one used.
	/// </summary>
	public enum PRIDALINAnimationCurve
	{
		Linear
	}
}

namespace PRIDALIN
{
	/// <summary>
	/// One product of the Resources text IOSData.
	/// </summary>
	public class PRIDALINInAppProduct
	{
		public string ID;
		public bool isConsumable;
	}
}

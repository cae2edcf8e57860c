using System.Collections.Generic;

namespace PRIDALIN
{
	/// <summary>
	/// The Resources text IOSData as PRIDALINInAppManager.LoadData reads it.
	/// </summary>
	public class PRIDALINInAppData
	{
		public List<PRIDALINInAppProduct> _PRIDALINProducts;
		public int AdInAppIndex;
	}
}

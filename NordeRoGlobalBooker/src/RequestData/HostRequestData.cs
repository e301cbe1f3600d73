/*
 * Home-detail request body with a boundaries data stamp. AppDetails and GroupDetails are set on
 * construction, so they start non-null.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class HostRequestData : HomeDetails
	{
		public HostRequestData() : base()
		{
			AppDetails = new AppDetails();
			GroupDetails = new SystemGroupDetails();
		}

		public string HomeSystemBoundariesDataStamp { get; set; }
	}
}

/*
 * Login body of home details, credentials and API call settings. AppDetails and GroupDetails are
 * created in the constructor, so they are never initially null.
 */
using NordeRo.GlobalBooker.BusinessLogic;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class LoginRequestData : HomeDetails
	{
		public LoginRequestData() : base()
		{
			AppDetails = new AppDetails();
			GroupDetails = new SystemGroupDetails();
		}

		public string UserName { get; set; }
		public string Password { get; set; }
		public ApiCallSettings ApiSettings { get; set; }
	}
}

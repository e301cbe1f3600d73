/*
 * Forgotten-password body holding home details plus an email address. AppDetails and GroupDetails
 * are created on construction.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class SendForgottenPasswordEmailRequestData : HomeDetails
	{
		public SendForgottenPasswordEmailRequestData() : base()
		{
			AppDetails = new AppDetails();
			GroupDetails = new SystemGroupDetails();
		}

		public string Email { get; set; }
	}
}

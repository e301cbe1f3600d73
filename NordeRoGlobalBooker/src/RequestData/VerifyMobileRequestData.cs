/*
 * Request body with a mobile number and its ISD code.
 */
namespace NordeRo.GlobalBooker.RequestData
{
	public class VerifyMobileRequestData
	{
		public string Mobile { get; set; }
		public string MobileISDCode { get; set; }
	}
}

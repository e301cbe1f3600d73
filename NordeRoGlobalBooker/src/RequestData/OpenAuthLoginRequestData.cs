using NordeRo.GlobalBooker.BusinessLogic;

namespace NordeRo.GlobalBooker.RequestData
{
	/// <summary>
	/// Same body as a registration request, with the login's session settings.
	/// </summary>
	public class OpenAuthLoginRequestData : RegisterCustomerRequestData
	{
		public ApiCallSettings ApiSettings { get; set; }
	}
}

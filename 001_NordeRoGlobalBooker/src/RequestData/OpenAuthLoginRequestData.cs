namespace NordeRo.GlobalBooker.RequestData
{
	/// <summary>
	/// Same body as a registration request; only the type differs.
	/// </summary>
	public class OpenAuthLoginRequestData : RegisterCustomerRequestData
	{
	}
}

/*
 * Same shape as HostRequestData; it adds no members of its own.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.RequestData
{
	public class ShareAppSettingsRequestData : HostRequestData
	{
	}
}

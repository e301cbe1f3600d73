/*
 * Reads the system group, home system ID and home city live from the shared model's AppConfig;
 * each is null while no config is set.
 */
namespace NordeRo.GlobalBooker.Models
{
	public class SystemGroupDetails
	{
		public string SystemGroup { get => GlobalBookerModel.Instance.AppConfig?.SystemGroup; }
		public string HomeSystemID { get => GlobalBookerModel.Instance.AppConfig?.HomeSystemID; }
		public string HomeCity { get => GlobalBookerModel.Instance.AppConfig?.HomeCity; }

		public string ThemeName { get => null; }
	}
}

/// <summary>
/// Holds the Fody and Realm weaver version strings as internal constants.
/// </summary>
internal class ProcessedByFody
{
	internal const string FodyVersion = "3.0.3.0";
	internal const string RealmWeaver = "3.4.0.0"; 
}

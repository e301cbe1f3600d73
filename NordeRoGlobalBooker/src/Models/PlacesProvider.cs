namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The address search used at home or when roaming. It is stored and sent by name.
    /// </summary>
    public enum PlacesProvider
    {
        Google,
        Lorriria
    }
}

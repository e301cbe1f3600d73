namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// The map provider. It is stored and sent by name.
    /// </summary>
    public enum MapProvider
    {
        Google,
        Lorriria
    }
}

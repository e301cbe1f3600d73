/*
 * Reversible string encryption, with KeyVersion identifying the key in use.
 */
namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IEncryptionLogic
    {
        int KeyVersion { get; }
        string Encrypt(string value);
        string Decrypt(string value);
    }
}

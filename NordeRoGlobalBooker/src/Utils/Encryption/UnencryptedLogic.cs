using NordeRo.GlobalBooker.Interfaces;

namespace NordeRo.GlobalBooker.Utils.Encryption
{
    /// <summary>
    /// The logic for card details kept without encryption: values pass through unchanged.
    /// </summary>
    public class UnencryptedLogic : IEncryptionLogic
    {
        /// <summary>
        /// One less than the 1-based version sent with a card, like the AES logic's key index.
        /// </summary>
        public int KeyVersion => 0;

        public string Encrypt(string value)
        {
            return value;
        }

        public string Decrypt(string value)
        {
            return value;
        }
    }
}

using System;
using NordeRo.GlobalBooker.Interfaces;

namespace NordeRo.GlobalBooker.Utils.Encryption
{
    /// <summary>
    /// AES-256 encryption of card details with the key at a key index (the month number less
    /// one). The keys are not part of the project, so encrypting or decrypting fails; gateway
    /// settings without a key version choose the unencrypted logic instead.
    /// </summary>
    public class AES256EncryptionLogic : IEncryptionLogic
    {
        private readonly int _keyIndex;

        public AES256EncryptionLogic(int keyIndex)
        {
            _keyIndex = keyIndex;
        }

        public int KeyVersion => _keyIndex;

        public string Encrypt(string value)
        {
            throw new InvalidOperationException($"No AES key {_keyIndex} is in the project.");
        }

        public string Decrypt(string value)
        {
            throw new InvalidOperationException($"No AES key {_keyIndex} is in the project.");
        }
    }
}

/*
 * Typed storage keyed by StorageKeys; Set and Get take an isGlobalValue flag, while Remove takes
 * only the key.
 */
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Interfaces
{
    public interface IStorage
    {
        void Set<T>(StorageKeys key, T data, bool isGlobalValue);

        void Remove(StorageKeys key);

        T Get<T>(StorageKeys key, bool isGlobalValue);
    }
}

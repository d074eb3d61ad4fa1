/*
 * Keeps string values encrypted in the local data-item table under a key: SaveValue encrypts and
 * upserts, and GetValue finds the row and decrypts it. Instance stays null until Initialize runs,
 * and each Initialize call replaces it with a store built on the new key.
 */
using KiltaMobiili.BLL;
using KiltaMobiili.DAL;
using KiltaMobiili.DAL.Repositories;

namespace KiltaMobiili.AppComponents
{
    public class CryptoStore
    {
        private readonly CryptoHelper _cryptoHelper;
        
        public static CryptoStore Instance { get; private set; }

        private readonly LocalDataItemRepository _repo;

        public CryptoStore(string key)
        {
            _cryptoHelper = new CryptoHelper(key);
            _repo = new LocalDataItemRepository();
        }

        public void SaveValue(string key, string value)
        {
            var encryptedValue = _cryptoHelper.EncryptString(value);
            var valueEntity = new LocalDataItem(key, encryptedValue);
            _repo.AddOrUpdate(valueEntity);
        }

        public string GetValue(string key)
        {
            // A missing row and a row with a null value both give null without any decryption.
            var dataItem = _repo.FirstOrDefault("Key = ?", new object[] {key});
            if (dataItem?.Value != null)
            {
                return _cryptoHelper.DecryptString(dataItem.Value);
            }

            return null;
        }

        public static void Initialize(string key)
        {
            Instance = new CryptoStore(key);
        }
    }
}

/*
 * Keeps the bearer token, refresh token and user data across app runs by storing each as a JSON
 * string in Xamarin.Essentials Preferences under its own fixed key. Each getter returns null when
 * nothing is stored and otherwise deserializes the string into its type. Each setter serializes
 * the value. Assigning null passes a null string to Preferences, which removes the key, so the
 * getter then returns null.
 */
using Newtonsoft.Json;
using Xamarin.Essentials;
using KiltaMobiili.BLL;

namespace KiltaMobiili.WebApi.Settings
{
    public static class PersistentSettings
    {
        /// <summary>
        /// These key strings must stay unchanged, or values saved by earlier runs are no longer
        /// found.
        /// </summary>
        private const string RefreshTokenKey = "OAuth_RefreshToken_key";
        private const string BearerTokenKey = "OAuth_BearerToken_key";
        private const string UserDataKey = "OAuth_UserData_key";

        public static AuthenticationToken BearerToken
        {
            get
            {
                var refToken = Preferences.Get(BearerTokenKey, null);

                if (refToken != null)
                    return JsonConvert.DeserializeObject<AuthenticationToken>(refToken);

                return null;
            }
            set
            {
                string objectString = (value == null) ? null : JsonConvert.SerializeObject(value);

                Preferences.Set(BearerTokenKey, objectString);
            }
        }

        public static AuthenticationToken RefreshToken
        {
            get
            {
                var refToken = Preferences.Get(RefreshTokenKey, null);

                if (refToken != null)
                    return JsonConvert.DeserializeObject<AuthenticationToken>(refToken);

                return null;
            }
            set
            {
                string strValue = JsonConvert.SerializeObject(value);
                // The serialized string is used only when value is not null, so null still clears
                // the entry.
                string objectString = (value == null) ? null : strValue;

                Preferences.Set(RefreshTokenKey, objectString);
            }
        }

        /// <summary>
        /// Stored with the same JSON-in-Preferences scheme as the tokens, but deserialized as a
        /// Taho.
        /// </summary>
        public static Taho UserData
        {
            get
            {
                var userData = Preferences.Get(UserDataKey, null);

                if (userData != null)
                    return JsonConvert.DeserializeObject<Taho>(userData);

                return null;
            }
            set
            {
                string objectString = (value == null) ? null : JsonConvert.SerializeObject(value);

                Preferences.Set(UserDataKey, objectString);
            }
        }
    }
}

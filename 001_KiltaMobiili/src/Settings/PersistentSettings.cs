using System;
using Xamarin.Essentials;
using KiltaMobiili.Language;

namespace KiltaMobiili.Settings {
	/// <summary>
	/// SettingsKey setting contains a user setting (accepted/denied Analytics tracking) 
	/// which remains persistent until application is deleted.
	/// 
	/// SettingsAskedKey setting contains information if user has 
	/// responded the question "May we collect Analytics data from this device?"
	/// 
	/// DeviceTokenKey setting contains the device token.
	/// </summary>
	public static class PersistentSettings {
		const string SettingsKey = "AnalyticsConsentSettings_key";
		static readonly bool SettingsDefault = false;

		const string SettingsAskedKey = "AnalyticsConsentAskedSettings_key";
		static readonly bool SettingsAskedDefault = false;

		const string DeviceTokenKey = "DeviceTokenSettings_key";
		const string RefreshTokenKey = "RefreshToken_key";
		const string LastMessagesRequestTimeKey = "LastMessagesRequestTime_key";

		const string UniqueInstallationIdKey = "UniqueInstallationId_key";

		const string SelectedLanguageKey = "SelectedLanguageKey_key";

		public static string InstallationGuid {
			get {
				if (Preferences.ContainsKey(UniqueInstallationIdKey))
					return Preferences.Get(UniqueInstallationIdKey, null);

				// Sovelluksen jokaisella asennuksella on yksilöllinen tunnus.
				var installationGuid = Guid.NewGuid().ToString();

				Preferences.Set( UniqueInstallationIdKey, installationGuid );

				return installationGuid;
			}
		}

		public static bool AnalyticsConsent {
			get { return Preferences.Get( SettingsKey, SettingsDefault ); }

			set { Preferences.Set( SettingsKey, value ); }
		}

		public static bool AnalyticsConsentAsked {
			get { return Preferences.Get( SettingsAskedKey, SettingsAskedDefault ); }

			set { Preferences.Set( SettingsAskedKey, value ); }
		}

		public static string DeviceToken {
			get { return Preferences.Get(DeviceTokenKey, string.Empty); }

			set { Preferences.Set( DeviceTokenKey, value ); }
		}

		/// <summary>
		/// Refresh token, which is used to refresh login access token.
		/// </summary>
		public static string RefreshToken {
			get { return Preferences.Get( RefreshTokenKey, string.Empty ); }

			set { Preferences.Set( RefreshTokenKey, value ); }
		}

		/// <summary>
		/// Timestamp for latest message request.
		/// </summary>
		public static DateTime? LastMessagesRequestTime {
			get {
				if (!Preferences.ContainsKey(LastMessagesRequestTimeKey))
					return null;

				try {
					return Preferences.Get(LastMessagesRequestTimeKey, DateTime.MinValue);
				}
				catch (ArgumentException) {
					long val = Preferences.Get(LastMessagesRequestTimeKey, (long) 0);
					return (long.TryParse(val.ToString().Replace("-", string.Empty), out long datetime)) ? new DateTime(datetime) : DateTime.MinValue;
				}
			}

			set { Preferences.Set(LastMessagesRequestTimeKey, value ?? DateTime.MinValue); }
		}

		/// <summary>
		/// Default language from user settings.
		/// </summary>
		public static string SelectedLanguage {
			get { return Preferences.Get(SelectedLanguageKey, Kieli.Undefined.Value); }

			set { Preferences.Set(SelectedLanguageKey, value); }
		}
	}
}

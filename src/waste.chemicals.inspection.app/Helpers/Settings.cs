using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace waste.chemicals.inspection.app.Helpers
{
	/// <summary>
	/// This is the Settings static class that can be used in your Core solution or in any
	/// of your client applications. All settings are laid out the same exact way with getters
	/// and setters. 
	/// </summary>
	public static class Settings
	{
		private const string FontSizeSettingsKey = "FontSizeSettingsKey";
		private static readonly string FontSizeSettingsDefault = "Default";

		private static ISettings AppSettings
		{
			get
			{
				return CrossSettings.Current;
			}
		}

		/// <summary>
		/// Stored font-size label, "Default" until set. Only "Small", "Large" and "Extra large"
		/// change the size in FontToFontSizeConverter; any other value keeps the base size.
		/// </summary>
		public static string FontSize
		{
			get
			{
				return AppSettings.GetValueOrDefault(FontSizeSettingsKey, FontSizeSettingsDefault);
			}
			set
			{
				AppSettings.AddOrUpdateValue(FontSizeSettingsKey, value);
			}
		}
	}

}

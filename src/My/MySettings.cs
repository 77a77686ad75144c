/*
 * Defines typed per-user settings on top of ApplicationSettingsBase, where each property reads and
 * writes the base indexer under a key equal to its own name. MySettingsProperty.Settings exposes
 * one synchronized instance that is shared by every caller. Changes persist to the next run only
 * after Save is called on that instance.
 */
using System.Configuration;

namespace Dogagan_Note.My
{
	// The user's settings, kept between runs by the framework's per-user settings provider.
	internal sealed class MySettings : ApplicationSettingsBase
	{
		/// <summary>
		/// Defaults to true; StartUpgradesSettingsOnceAndShowsThem expects opening the main form to
		/// leave it false.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool UpdateRequired
		{
			get
			{
				return (bool)this["UpdateRequired"];
			}
			set
			{
				this["UpdateRequired"] = value;
			}
		}

		/// <summary>
		/// An int that defaults to 5; the tests read it back through form.Offset.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("5")]
		public int offset
		{
			get
			{
				return (int)this["offset"];
			}
			set
			{
				this["offset"] = value;
			}
		}

		/// <summary>
		/// Each indexer key must match its property name exactly, because the base class registers
		/// settings by property name and an unknown key throws.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox1
		{
			get
			{
				return (string)this["TextBox1"];
			}
			set
			{
				this["TextBox1"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox2
		{
			get
			{
				return (string)this["TextBox2"];
			}
			set
			{
				this["TextBox2"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox3
		{
			get
			{
				return (string)this["TextBox3"];
			}
			set
			{
				this["TextBox3"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox4
		{
			get
			{
				return (string)this["TextBox4"];
			}
			set
			{
				this["TextBox4"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox5
		{
			get
			{
				return (string)this["TextBox5"];
			}
			set
			{
				this["TextBox5"] = value;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("")]
		public string TextBox6
		{
			get
			{
				return (string)this["TextBox6"];
			}
			set
			{
				this["TextBox6"] = value;
			}
		}

		/// <summary>
		/// Defaults to false; the tests expect it to drive CB_VSA.
		/// </summary>
		[UserScopedSetting]
		[DefaultSettingValue("False")]
		public bool VSA
		{
			get
			{
				return (bool)this["VSA"];
			}
			set
			{
				this["VSA"] = value;
			}
		}
	}

	internal static class MySettingsProperty
	{
		/// <summary>
		/// The instance is created once, at type initialization, and wrapped by
		/// SettingsBase.Synchronized so that access to it is synchronized.
		/// </summary>
		internal static MySettings Settings { get; } = (MySettings)SettingsBase.Synchronized(new MySettings());
	}
}
